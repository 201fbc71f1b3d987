/*
 * Names the UI elements a tutorial can target, from construction list items to level up buttons.
 * Values follow declaration order, so inserting a member renumbers all the members after it.
 */
namespace Com.Talletor.Idlemayor.Tutorial.Constants
{
    public enum TutorialUITargets
    {
        ConstructionListItem,
        
        BuildButton,
        UpgradeButton,
        UnlockRegionPopup,

        ResearchPopupButton,
        
        HappinessBar,
        
        ResearchListItem,
        ResearchButton,

        ClearProblemButton,
        LevelUpReadyButton,
        LevelUpButton
    }
}
