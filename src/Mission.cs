/*
 * Holds inspector-set data for one mission: its type and separate setting groups for a driving
 * mission and a construction mission. It also holds objects to activate, an info text object and
 * gold and silver time thresholds. It has no methods, so all behaviour lies outside this class.
 */
using System;
using UnityEngine;

public class Mission : MonoBehaviour
{
    public enum MissionType
    {
        driving,
        construction,
    }

    [Serializable]
    public class DrivingMission
    {
        public GameObject CustomVehicle;
        public Transform[] StartPoints;
        public Transform[] CheckPoints;
        public GameObject Cargo;
    }

    [Serializable]
    public class ConstructionMission
    {
        public Transform CraneSpawnPoint;
        public GameObject[] BridgeParts;
        public Transform PartsSpawnPoint;
        /// <summary>
        /// Defaults to 1 when not set in the inspector.
        /// </summary>
        public int PieceMultiplier = 1;
    }

    public MissionType missionType;
    public DrivingMission drivingMission;
    public ConstructionMission constructionMission;
    public GameObject[] activateTheseObjects;

    public GameObject MissionInfoText;
    /// <summary>
    /// 180 seconds is three minutes; the silver threshold of 270 is four and a half.
    /// </summary>
    public float GoldTime = 180f;//в секундах
    public float SilverTime = 270f;//в секундах
}
