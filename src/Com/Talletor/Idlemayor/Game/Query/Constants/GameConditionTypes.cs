/*
 * Names game conditions in groups: level, popups, tutorials, buildings, research, problems, and
 * animation or VM state. Each value comes from declaration order, so inserting a member shifts the
 * number of every later one and changes the meaning of any stored numeric value.
 */
namespace Com.Talletor.Idlemayor.Game.Query.Constants
{
    public enum GameConditionTypes
    {
        HasOfflineEarnings,
        IsLevel,
        CanLevelUp,
        
        AllPopupsClosed,
        APopupIsOpen,
        PopupIsActive,
        PopupIsNotActive,
        
        TutorialActive,
        NoActiveTutorial,
        TutorialCompleted,
        TutorialNotCompleted,
        
        ActiveBuildingCount,
        CanAffordNewBuilding,
        CanNotAffordNewBuilding,
        CanAffordBuildingUpgrade,
        
        ResearchLocked,
        ResearchUnlocked,
        ActiveResearchCount,
        CanAffordResearch,
        
        ThereAreProblems,
        
        GameAnimationIsActive,
        GameAnimationIsNotActive,
        IsVMBusy
    }
}
