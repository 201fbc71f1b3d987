/*
 * Names three UI targets: the money bar, the gold bar and the offline earnings redeem button.
 */
namespace Com.Talletor.Idlemayor.UI.Common.Constants
{
    public enum UITargets
    {
        MoneyBar,
        GoldBar,
        
        RedeemofflineEarningButton,
    }
}
