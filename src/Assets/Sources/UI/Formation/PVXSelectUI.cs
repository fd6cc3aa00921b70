/*
 * Fills a scrolling panel with PVXPetItem cards, each built from one prefab. Init creates the card
 * list and loads the prefab, so it must run before any Show call. ShowAllPet builds or refreshes
 * cards from the game's pet list. ShowSortPet destroys all cards and rebuilds them in the given
 * order. ShowChoice and UpdateAllPet walk the existing cards to redraw the highlight or the data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameLogical;
using GameLogical.GameEnitity;
using common;



public class PVXSelectUI : UIBass
{
    private GameObject m_PetPrefab;
    private List<PVXPetItem> m_PetGoList;

    public void Init()
    {
        m_PetGoList = new List<PVXPetItem>();
        m_PetPrefab = CommonFunction.InistItems(1);

        if (m_PetPrefab == null)
        {
            debug.GetInstance().Error("Formation petPrefab get error!");
        }
    }

    /// <summary>
    /// The first call creates one card per entry in PetBassList. Later calls reuse cards by index
    /// and add one only when the index passes the card count. For example, with 3 cards and 5 pets,
    /// cards 3 and 4 are created and all five are re-initialised.
    /// </summary>
    public void ShowAllPet()
    {
        if (m_PetGoList.Count == 0)
        {

            for (int a = 0; a < GameDataCenter.GetInstance().PetBassList.Count; a++)
            {
                // Each card gets a UIDragCamera pointing at this panel's camera, so dragging a
                // card scrolls the list.
                GameObject ob = NGUITools.AddChild(transform.FindChild("Panel/AllItems").gameObject, m_PetPrefab);
                ob.SetActive(true);
                ob.transform.GetComponent<UIDragCamera>().enabled = true;
                ob.transform.GetComponent<UIDragCamera>().draggableCamera = transform.FindChild( "Camera").GetComponent<UIDraggableCamera>();
                
                PVXPetItem petItem = ob.AddComponent<PVXPetItem>();


                petItem.Init(GameDataCenter.GetInstance().PetBassList[a]);

                m_PetGoList.Add(petItem);
            }
        }
        else
        {
            for (int a = 0; a < GameDataCenter.GetInstance().PetBassList.Count; a++)
            {
                if (a >= m_PetGoList.Count)
                {
                    GameObject ob = NGUITools.AddChild(transform.FindChild("Panel/AllItems").gameObject, m_PetPrefab);
                    ob.SetActive(true);
                    ob.transform.GetComponent<UIDragCamera>().enabled = true;
                    ob.transform.GetComponent<UIDragCamera>().draggableCamera = transform.FindChild("Camera").GetComponent<UIDraggableCamera>();
                    m_PetGoList.Add(ob.AddComponent<PVXPetItem>());
                }
                m_PetGoList[a].Init(GameDataCenter.GetInstance().PetBassList[a]);
            }
        }
        transform.FindChild("Panel/AllItems").GetComponent<UITable>().Reposition();

    }

    public void ShowSortPet(List<PetBaseInfoDto> petList)
    {
        // Children are detached before the cards are destroyed, because Unity's Destroy takes
        // effect only at the end of the frame. Otherwise the old cards would still be children
        // when the new ones are laid out by Reposition.
        if (transform.FindChild("Panel/AllItems/petItem") != null)
        {
            GameObject.Destroy(transform.FindChild("Panel/AllItems/petItem").gameObject);
        }
        transform.FindChild("Panel/AllItems").DetachChildren();

        for (int a = 0; a < m_PetGoList.Count; a++)
        {
            m_PetGoList[a].ClreaData();
        }

        m_PetGoList.Clear();
        // Cards are created in petList order, so the table shows the sorted order.
        for (int a = 0; a < petList.Count; a++)
        {
            GameObject ob = NGUITools.AddChild(transform.FindChild("Panel/AllItems").gameObject, m_PetPrefab);
            ob.SetActive(true);
            ob.transform.GetComponent<UIDragCamera>().enabled = true;
            ob.transform.GetComponent<UIDragCamera>().draggableCamera = transform.FindChild("Camera").GetComponent<UIDraggableCamera>();

            PVXPetItem petItem = ob.AddComponent<PVXPetItem>();


            petItem.Init(petList[a]);

            m_PetGoList.Add(petItem);
        }
        transform.FindChild("Panel/AllItems").GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Highlights every card whose id equals the seat controller's selected item and stops the
    /// selection effect on the others.
    /// </summary>
    public void ShowChoice()
    {
        foreach(PVXPetItem ob in m_PetGoList)
        {
            if (ob.GetId().Equals(gameGlobal.g_FormationUI.m_petCtronl.GetCurSelectPetItem()))
            {
                ob.ShowSelect();
            }
            else
            {
                ob.StopSelect();
            }
        }
    }
    /// <summary>
    /// Each card re-Inits from the first petBassList entry with the same id. A card with no match
    /// keeps its old data.
    /// </summary>
    public void UpdateAllPet()
    {
        foreach(PVXPetItem ob in m_PetGoList)
        {
            for (int a = 0; a < GameDataCenter.GetInstance().petBassList.Count; a++)
            {
                if (ob.GetId().Equals(GameDataCenter.GetInstance().petBassList[a].id))
                {
                    ob.Init(GameDataCenter.GetInstance().petBassList[a]);
                    break;
                }
            }
        }
    }
}
