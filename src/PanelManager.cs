/*
 * Switches the main menu between its sub-panels by hiding this object and showing one target
 * panel, and switches back the same way. Opening the database first destroys the item rows under
 * ContentTransform and clears both item lists, then the loading component rebuilds them. Closing
 * the database shows the question-count slider only when the mode is not 2 and there are at least
 * 10 items, and it reloads the draw pool so changed items take part. Opening a game needs at least
 * 10 items, the same floor the slider uses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelManager : MonoBehaviour
{
    public GameObject DataBase;
    public GameObject inGame;
    public GameObject block;
    public GameObject Question;
    public GameObject ComboTimeSlider;
    public GameObject EndGamePlane;
    public GameObject NofWSlider;
    public GameObject StatisticalDataPlane;
    public GameObject StudyLogData;
    public GameObject Creators;
    public StatisticalData sStatisticalData;

    public Transform ContentTransform;
    public ModeChang GameMode;
    public Draw draw;
    public Loading loading;
    public Slider slider;
    public ItemDB itemDB;
    public List list;//介面格子

    int i;

    //------------------------DataBase-----------------------
    public void OpenDataBase()//Open
    {
        // The loop takes ActiveItemList's count as the number of children to destroy, so it relies
        // on one row per active item. Destroy is deferred to the end of the frame, so GetChild(i)
        // still sees every child while the loop runs.
        for (i = 0; i < list.ActiveItemList.Count; i++)//清看板
        {
            Destroy(ContentTransform.GetChild(i).gameObject);
        }
        list.ActiveItemList.Clear();
        list.TargetItemList.Clear();

        gameObject.SetActive(false);
        DataBase.SetActive(true);

        loading.loading();
    }
    public void CloseDataBase()//Close
    {
        if (GameMode.Mode != 2)
        {
            if (itemDB.ItemDatalist.Count < 10)
            {
                NofWSlider.SetActive(false);
            }
            else
            {
                NofWSlider.SetActive(true);
            }
        }

        // Rebuilding the pool here picks up the current item count and answer tallies before the
        // next game draws from it.
        draw.LoadingRandomBox();

        gameObject.SetActive(true);
        DataBase.SetActive(false);
    }

    //------------------------StudyLogData-----------------------
    public void OpenStudyLogData()
    {
        gameObject.SetActive(false);
        this.StudyLogData.SetActive(true);
    }

    public void CloseStudyLogData()
    {
        gameObject.SetActive(true);
        this.StudyLogData.SetActive(false);
    }

    //------------------------Game-----------------------
    public void OpenGame()//打开游戏
    {
        // With fewer than 10 items this does nothing, and the menu stays up.
        if (itemDB.ItemDatalist.Count >= 10)
        {
            Question.SetActive(false);
            gameObject.SetActive(false);
            inGame.SetActive(true);
            block.SetActive(true);
        }
    }
    public void CloseGame()//关闭游戏
    {
        gameObject.SetActive(true);
        inGame.SetActive(false);
        EndGamePlane.SetActive(false);
    }
    public void ReStartGame()//重新开始游戏
    {
        EndGamePlane.SetActive(false);
        // Reuses OpenGame, so the 10-item floor also applies to a restart.
        OpenGame();
    }

    public void NofWSliderChange()
    {
        // Mode 1 shows the slider and any other value hides it; unlike CloseDataBase, this does
        // not check the item count.
        if (GameMode.Mode == 1)
        {
            NofWSlider.SetActive(true);
        }
        else
        {
            NofWSlider.SetActive(false);
        }
    }

    //------------------------Statistical-----------------------
    public void OpenStatisticalDataPlane()
    {
        this.gameObject.SetActive(false);
        this.StatisticalDataPlane.SetActive(true);

        sStatisticalData.OpenStatisticalData();
    }
    public void CloseStatisticalDataPlane()
    {
        this.gameObject.SetActive(true);
        this.StatisticalDataPlane.SetActive(false);
    }

    //------------------------Creators-----------------------
    public void OpenCreators()
    {
        this.gameObject.SetActive(false);
        this.Creators.SetActive(true);
    }
    public void CloseCreators()
    {
        this.gameObject.SetActive(true);
        this.Creators.SetActive(false);
    }

    //------------------------Exit-----------------------

    public void ExitGame()//退游
    {
        Application.Quit();
    }

    //------------------------OpenLink-----------------------
    public void OpenLinkFreePixelArtHill()
    {
        Application.OpenURL("https://assetstore.unity.com/packages/2d/textures-materials/nature/free-pixel-art-hill-133118");
    }
}
