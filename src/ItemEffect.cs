/*
 * Drives the row's hover animation: it sets the Animator bool "onMouse" when the mouse enters and
 * clears it when the mouse leaves. Unity sends these mouse callbacks only to objects with a
 * collider.
 */
using UnityEngine;

public class ItemEffect : MonoBehaviour {
    public Animator animator;

    void OnMouseEnter() {
       animator.SetBool("onMouse", true);
    }

    void OnMouseExit() {
       animator.SetBool("onMouse", false);
    }
}
