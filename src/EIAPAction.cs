public enum EIAPAction
{
    /// <summary>
    /// Zero is the default of any unset EIAPAction field, so an unset action reads as Nothing.
    /// </summary>
    Nothing = 0,

    RebornPackage = 1,      //复活套餐
    SprintPackage = 2,      //冲刺套餐
    EnergyPackage = 3,      //体力包
    GoldSmallPackage = 4,   //金币小包
    GoldBigPackage = 5,     //金币大包
    DiamondSmall = 6,       //钻石小包
    DiamondMiddle = 7,      //钻石中包
    DiamondBig = 8,         //钻石大包
    RoleEDPackage = 9,      //爱德
    RoleJBNPackage = 10,    //杰拜因
    RoleJYDPackage = 11,    //杰伊迪
    PropPackage = 12,		//道具礼包
    FinishPackage = 13,      //通关大礼包
    DragonPackage = 14,      //暗雷邪龙套装

    /// <summary>
    /// Each purchase code must stay below 100 and have a cancel entry exactly 100 higher, as
    /// NewPackage 15 pairs with NewPackageCancel 115.
    /// </summary>
    NewPackage = 15,        //新手礼包
    LimitTimePackage = 16,      //限时礼包

    //IAP中操作类型+100为取消该操作
    RebornPackageCancel = 101,      //复活套餐
    SprintPackageCancel = 102,      //冲刺套餐
    EnergyPackageCancel = 103,      //体力包
    GoldSmallPackageCancel = 104,   //金币小包
    GoldBigPackageCancel = 105,     //金币大包
    DiamondSmallCancel = 106,       //钻石小包
    DiamondMiddleCancel = 107,      //钻石中包
    DiamondBigCancel = 108,         //钻石大包
    RoleEDPackageCancel = 109,      //爱德
    RoleJBNPackageCancel = 110,    //杰拜因
    RoleJYDPackageCancel = 111,    //杰伊迪
    PropPackageCancel = 112,    		//道具礼包
    FinishPackageCancel = 113,      //通关大礼包
    DragonPackageCancel = 114,      //暗雷邪龙礼包

    NewPackageCancel = 115,         //新手礼包
    LimitTimePackageCancel = 116    //限时礼包
}
