/*
 * Static registry mapping tank names to GameObjects: initTankGameObject stores an entry, and
 * GetTankByName returns it, or null for an unknown name.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankFactory
    {
        private static Dictionary<string, GameObject> mapTank = new Dictionary<string, GameObject>();
        public static bool hasTankGameObject(string strName)
        {          
           return true;
        }

        public static void initTankGameObject(string strName, GameObject tank)
        {
            // Indexer assignment replaces an existing entry for the same name instead of throwing
            // as Add would.
            mapTank[strName] = tank;

        }

        public static GameObject GetTankByName(string strName)
        {
            if (mapTank.ContainsKey(strName))
            {
                return mapTank[strName];
            }

            return null;
        }

    }
