/*
 * Keeps one free list per crow type and reuses crows before instantiating new ones. Get takes the
 * first free crow and shows it again, or instantiates the type's prefab under the pool; Throw
 * hides the crow and appends it to the list for its exact runtime type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class CrowPool : MonoBehaviour
    {
        public Crow crowNormalPrefab;
        public Crow crowStonePrefab;
        public Crow crowBossPrefab;

        public List<Crow> crowNormals = new List<Crow>();
        public List<Crow> crowStones = new List<Crow>();
        public List<Crow> crowBosses = new List<Crow>();

        public Crow Get(Type type)
        {
            Crow crow = null;

            var crowList = GetPool(type);

            if (crowList.Count > 0)
            {
                crow = crowList[0];
                crowList.RemoveAt(0);
                crow.SetVisable(true);
            }
            else
            {
                // A fresh instance is returned as the prefab left it, without SetVisable.
                crow = Instantiate(GetPrefab(type), transform);
            }
            return crow;
        }

        private List<Crow> GetPool(Type type)
        {
            // Types are compared exactly, so a CrowStone, though it derives from CrowNormal, goes
            // to crowStones; any other type gets null.
            if (type == typeof(CrowNormal))
            {
                return crowNormals;
            }
            else if (type == typeof(CrowStone))
            {
                return crowStones;
            }
            else if (type == typeof(CrowBoss))
            {
                return crowBosses;
            }
            return null;
        }
        private Crow GetPrefab(Type type)
        {
            if (type == typeof(CrowNormal))
            {
                return crowNormalPrefab;
            }
            else if (type == typeof(CrowStone))
            {
                return crowStonePrefab;
            }
            else if (type == typeof(CrowBoss))
            {
                return crowBossPrefab;
            }
            return null;
        }

        public void Throw(Crow crow)
        {
            crow.SetVisable(false);
            GetPool(crow.GetType()).Add(crow);
        }
    }

}
