using UnityEngine;

/// <summary>
/// DefaultState is idle; each other value drives one part's animation in TouchEffect.
/// </summary>
public enum CarState
    {
    DefaultState,
        CarBonnet_Open,//开引擎盖
        CarBonnet_Close,//关引擎盖
        CarBoot_Open,//开后备箱
        CarBoot_Close,//关后备箱
        LeftDoor_Open,//开左前门
        LeftDoor_Close,//关左前门
        RightDoor_Open,//开右前门
        RightDoor_Close,//关右前门

     }
