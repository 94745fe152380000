/*
 * Places point coins in the world, each with a random id from 100 to 9999 that is sent to the
 * server when the coin is created. AddPointCoin nudges the requested position until it is more
 * than 30 units from every existing coin, then creates the coin hidden. UpdatePointCoin shows a
 * coin with its code label, and RemovePointCoin or Destruct destroys coins.
 */
using System;
using App.Server;
using App.View;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using UnityEngine;
using System.Collections.Generic;

public class TwitchPointCoinController 
{
    private List<TwitchPointCoin> list = new List<TwitchPointCoin>();

    public class TwitchPointCoin
    {
        private int id;
        private GameObject clip;
        private TKText label;
        private String code;
        private Vector3 position;

        public void Init(int anId, Vector3 aPosition)
        {
            clip = MonoBehaviour.Instantiate(NpcCompsFarm.Instance.tsPointCoin);
            label = new TKText(GOManager.GetChildByName(clip, "Label"));
            clip.SetActive(false);
            id = anId;
            position = aPosition;
            GOManager.SetPosition(clip, position);
        }

        public void UpdatePointCoin(String aCode)
        {
            code = aCode;
            label.SetText(code.ToUpper());

            clip.SetActive(true);
        }

        public void Destruct()
        {
            label = null;
            // Unity destroys the clip one second after this call.
            MonoBehaviour.Destroy(clip, 1);
        }

        public bool CompareIdTo(int anId)
        {
            return id == anId;
        }

        public bool IsNewPositionSuitable(Vector3 pos)
        {
            var f = Vector3.Distance(pos, position);
            // The comparison is strict, so a coin exactly 30 units away still blocks the position.
            return f > 30;
        }
    }

    public void AddPointCoin(Vector3 position)
    {
        Debug.Log("attaempt to create point");
        PickSuitablePositionAndCreate(position);
    }

    public void UpdatePointCoin(int id, string code)
    {
        Debug.Log("UpdatePointCoin " + id);
        foreach (var it in list)
        {
            // Every coin with a matching id is updated.
            if(it.CompareIdTo(id))
            {
                it.UpdatePointCoin(code);
            }
        }
    }

    public void RemovePointCoin(int id)
    {
        Debug.Log("RemovePointCoin = " + id);
        TwitchPointCoin foundIt = null;
        foreach (var it in list)
        {
            // If several coins share an id, the last match is the one removed.
            if(it.CompareIdTo(id))
            {
                foundIt = it;
            }
        }
        if(foundIt == null)
        {
            return;
        }
        list.Remove(foundIt);
        foundIt.Destruct();
    }

    public void Destruct()
    {
        foreach (var it in list)
        {
            it.Destruct();
        } 
        list.Clear();
    }

    /// <summary>
    /// The first too-close neighbour starts a recursive attempt shifted by (5, 15, 0); the call itself
    /// creates the coin only if every existing coin was far enough away.
    /// </summary>
    private void PickSuitablePositionAndCreate(Vector3 pos)
    {

        // count reaches 0 only when every coin passed the distance check, and an empty list
        // creates the coin at once; with one coin at the origin and a request there, (5, 15, 0) is
        // about 15.8 away and fails, while (10, 30, 0) is about 31.6 away and is used.
        var count = list.Count;
        for (var i = 0; i < list.Count; i++)
        {
            var el = list[i];
            if (!el.IsNewPositionSuitable(pos))
            {//if not suitable then we need to recalculate position and to check again
                var _pos = pos + new Vector3(5, 15, 0);
                PickSuitablePositionAndCreate(_pos);
                return;
            }
            else
            {
                count--;
            }
        }
        if(count == 0)
        {
            var coin = new TwitchPointCoin();
            // Random.Range with int bounds excludes 10000.
            var id = UnityEngine.Random.Range(100, 10000);
            coin.Init(id, pos);
            list.Add(coin);
            ServerRequest.GeneratePointCoin(id);
        }
    }
}
