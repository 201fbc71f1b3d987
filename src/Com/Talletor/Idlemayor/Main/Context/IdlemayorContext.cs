/*
 * Sets up the game's dependency-injection bindings, view-to-mediator pairings and
 * signal-to-command routes, then starts the game. InitBindings fills the shared injector,
 * mediation binder and signal command binder group by group: logging, user data, settings,
 * localization, the opcode executer, UI system, UI, game systems and tutorial. Launch then
 * resolves instances from those bindings. It loads settings and tutorial data and registers one
 * opcode handler per category with the executer. It then fills the game data model with fixed
 * building, research, level and region tables and instantiates the game and main view prefabs
 * under the context view. Launch relies on InitBindings having run, because every instance it
 * resolves comes from those bindings.
 */
using Ralviria.Unity.Localization.Models.Api;
using Ralviria.Unity.Logging;
using Ralviria.Unity.UI.Context;
using Ralviria.Unity.UI.Models.Api;
using Ralviria.Unity.UI.Signals;
using Ralviria.Unity.UserData.Models.Impl;
using Ralviria.Unity.UserData.Services.Api;
using Ralviria.Unity.UserData.Services.Impl;
using Com.Talletor.Idlemayor.Game.Commands;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Query.Utilities;
using Com.Talletor.Idlemayor.Game.Resource.Models.Impl;
using Com.Talletor.Idlemayor.Game.Signals;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.Game.VM.Utilities;
using Com.Talletor.Idlemayor.Game.Views;
using Com.Talletor.Idlemayor.Main.Settings.Models.Impl;
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Utilities;
using Com.Talletor.Idlemayor.Main.Views;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using Com.Talletor.Idlemayor.Tutorial.Signals;
using Com.Talletor.Idlemayor.Tutorial.VM.Signals;
using Com.Talletor.Idlemayor.Tutorial.VM.Utilities;
using Com.Talletor.Idlemayor.UI.Building.Views;
using Com.Talletor.Idlemayor.UI.Common.Models.Impl;
using Com.Talletor.Idlemayor.UI.Common.Signals;
using Com.Talletor.Idlemayor.UI.Common.Utilities;
using Com.Talletor.Idlemayor.UI.Donation.Views;
using Com.Talletor.Idlemayor.UI.Effects.Signals;
using Com.Talletor.Idlemayor.UI.Effects.Views;
using Com.Talletor.Idlemayor.UI.Experience.Views;
using Com.Talletor.Idlemayor.UI.Game.Views;
using Com.Talletor.Idlemayor.UI.Problem.Views;
using Com.Talletor.Idlemayor.UI.Region.Views;
using Com.Talletor.Idlemayor.UI.Research.Views;
using Com.Talletor.Idlemayor.UI.Settings.Views;
using Com.Talletor.Idlemayor.UI.Simulation.Views;
using Com.Talletor.Idlemayor.UI.Tutorial.Utilities;
using Com.Talletor.Idlemayor.UI.Tutorial.Views;
using Com.Talletor.Idlemayor.UI.VM.Signals;
using Com.Talletor.Idlemayor.UI.VM.Utilities;
using UnityEngine;

namespace Com.Talletor.Idlemayor.Main.Context
{
    /// <summary>
    /// Root context for the game scene. The injector, mediation binder and signal command binder it
    /// fills are inherited from UIMVCContext and shared by every binding method below.
    /// </summary>
    public class IdlemayorContext : UIMVCContext
    {
        /// <summary>
        /// Forwards the context view and the injection-error flag unchanged to the base context;
        /// all setup happens in the overridden InitBindings and Launch.
        /// </summary>
        public IdlemayorContext(IdlemayorContextView contextView, bool throwInjectionErrors = true) : base(contextView, throwInjectionErrors)
        {
        }
        
        /// <summary>
        /// Recasts ContextView on every access, so an assigned view that is not an
        /// IdlemayorContextView throws InvalidCastException here. Most binding methods read
        /// prefabs, loaders and resource utilities through this property.
        /// </summary>
        public IdlemayorContextView CastedContextView { get { return (IdlemayorContextView)ContextView; } }

        //overridden methods
        protected override void InitBindings()
        {
            // MainView is paired with its mediator before any other group, ahead of the
            // MainViewPrefab instance that Launch creates.
            _MediationBinder.BindView<MainView>().ToMediator<MainMediator>();

            // Runs first among the groups so the InfoLogger instance exists before Launch resolves
            // it to log the start.
            LoggerBindings();

            // Registers the user data service that LoadSettings later uses to read and write the
            // settings model.
            UserDataBindings();

            // Binds one settings instance under three types, so every consumer shares the object
            // that LoadSettings fills.
            SettingBindings();

            // Binds the localization model, built from a StringUtils instance that is itself bound
            // for reuse.
            LocalizationBinding();

            // Binds the opcode executer and its state data; the handlers are attached to the
            // executer only later, in AddVMHandlers.
            VMBindings();

            // UI system bindings take three objects from the context view: the UI resource model
            // produced by its resource utility, the scene objects model and the sound service.
            UISystemBindings(CastedContextView.ResourceUtil.GetUIResourceModel(),
                CastedContextView.SceneObjectsModel,
                CastedContextView.SoundService);

            // Binds UI models, popup and overlay mediators, UI-to-tutorial signal routes and the
            // Focus and UI opcode handlers.
            UIBindings();

            // Binds every game subsystem: models, utilities, request and response signals and the
            // commands those signals trigger.
            GameBindings();

            // Binds tutorial state and utilities, plus the tutorial data model taken from the
            // context view's loader.
            TutorialBindings();
        }

        /// <summary>
        /// Runs the startup steps in a fixed order. Settings and tutorial data load first, the VM
        /// handlers are attached next and game data is filled after that. The two view prefabs are
        /// created last, so their mediators start with all data already present.
        /// </summary>
        protected override void Launch()
        {
            // Resolves the same InfoLogger object bound with ToValue in LoggerBindings. That
            // logger is marked active there, so this start message is emitted through the logger
            // manager.
            InfoLogger infoLogger = _Injector.GetInstance<InfoLogger>();
            infoLogger.Log("Launching");
            
            // Settings are read before any view exists, so views and mediators see the stored
            // values or freshly reset defaults.
            LoadSettings();

            // The tutorial data model was already bound from this loader's GetModel during
            // TutorialBindings; this call asks the loader to load its data.
            CastedContextView.TutorialDataLoader.LoadData();

            // Attaches the handlers before any view is instantiated, so the executer has a handler
            // for every category before any opcode is dispatched.
            AddVMHandlers();

            // If the game data tables cannot be filled, a message goes to the Unity console and
            // Launch returns early, so neither view prefab is instantiated.
            if (!LoadGameData()) {
                Debug.Log("Loading game data failed");
                return;
            }

            // Both prefabs are parented to the context view's transform. The game view is created
            // before the main view, so the main view comes later in the sibling order.
            Object.Instantiate(CastedContextView.GameViewPrefab, CastedContextView.transform);
            Object.Instantiate(CastedContextView.MainViewPrefab, CastedContextView.transform);
        }

        //private methods
        private void LoggerBindings()
        {
            //Logger manager
            LoggerManager loggerManager = new LoggerManager(CastedContextView.LogOutput);
            // The output handed to the logger manager is switched off right after the manager is
            // created from it.
            CastedContextView.LogOutput.IsActive = false;
            // Bound by value, so every injection of LoggerManager receives this one manager
            // holding both loggers.
            _Injector.AddBinding<LoggerManager>().ToValue(loggerManager);

            //Info Logger
            InfoLogger infoLogger = new InfoLogger("white", true);
            // Only the info logger is explicitly activated here; the warning logger below keeps
            // whatever active state its constructor gives it.
            infoLogger.IsActive = true;
            loggerManager.AddLogger(infoLogger);
            // Bound by value so Launch and any injected consumer share this exact logger,
            // including its active flag.
            _Injector.AddBinding<InfoLogger>().ToValue(infoLogger);

            //Warning Logger
            WarningLogger warningLogger = new WarningLogger("blue");
            loggerManager.AddLogger(warningLogger);
            // Registered with the manager and bound by value in the same way as the info logger,
            // but with its own colour argument.
            _Injector.AddBinding<WarningLogger>().ToValue(warningLogger);
        }

        /// <summary>
        /// Binds the upgraders model and maps the IUserDataService interface to its concrete
        /// UserDataService class.
        /// </summary>
        private void UserDataBindings()
        {
            //models
            _Injector.AddBinding<UserDataUpgradersModel>().ToType<UserDataUpgradersModel>();

            //services
            _Injector.AddBinding<IUserDataService>().ToType<UserDataService>();
        }

        /// <summary>
        /// One IdlemayorSettingsModel object backs all three settings bindings below.
        /// </summary>
        private void SettingBindings()
        {
            //models
            IdlemayorSettingsModel settingsModel = new IdlemayorSettingsModel();
            // Consumers that need to change settings inject the mutable interface. They get the
            // same object as those injecting the immutable interface or the concrete type, so
            // changes are seen through all three.
            _Injector.AddBinding<IUISettingsModel>().ToValue(settingsModel);
            _Injector.AddBinding<IUISettingsModelImmutable>().ToValue(settingsModel);
            // The concrete-type binding is the one LoadSettings resolves to load from or reset to
            // file.
            _Injector.AddBinding<IdlemayorSettingsModel>().ToValue(settingsModel);
        }

        /// <summary>
        /// The localization model is built by the context view's localization utility from the
        /// StringUtils instance created here, and both are bound by value.
        /// </summary>
        private void LocalizationBinding()
        {
            //models
            StringUtils stringUtils = new StringUtils();
            _Injector.AddBinding<StringUtils>().ToValue(stringUtils);
            _Injector.AddBinding<ILocalizationModel>().ToValue(CastedContextView.LocalizationUtil.GetLocalizationModel(stringUtils));
        }

        /// <summary>
        /// Both entries map a type to itself. The executer resolved in AddVMHandlers comes from
        /// this binding.
        /// </summary>
        private void VMBindings()
        {
            _Injector.AddBinding<VMStateData>().ToType<VMStateData>();
            _Injector.AddBinding<VMProgramExecuter>().ToType<VMProgramExecuter>();
        }

        /// <summary>
        /// Groups all UI-side bindings: the UI model, popup and overlay mediators, signal routes
        /// from UI events to tutorial commands, UI effect signals and the Focus and UI opcode
        /// handlers.
        /// </summary>
        private void UIBindings()
        {
            //Models
            _Injector.AddBinding<UIModel>().ToType<UIModel>();

            //Views/Mediators
            _MediationBinder.BindView<GameScreenView>().ToMediator<GameScreenMediator>();
            // Each popup view is paired with its own mediator; a popup view without a line here
            // gets no mediator.
            _MediationBinder.BindView<SettingsPopupView>().ToMediator<SettingsPopupMediator>();
            _MediationBinder.BindView<OfflineEarningsPopupView>().ToMediator<OfflineEarningsPopupMediator>();

            _MediationBinder.BindView<LevelUpPopupView>().ToMediator<LevelUpPopupMediator>();
            _MediationBinder.BindView<ProblemsPopupView>().ToMediator<ProblemsPopupMediator>();
            _MediationBinder.BindView<DonationPopupView>().ToMediator<DonationPopupMediator>();
            _MediationBinder.BindView<PurchaseRegionPopupView>().ToMediator<PurchaseRegionPopupMediator>();
            _MediationBinder.BindView<ResearchsPopupView>().ToMediator<ResearchsPopupMediator>();
            _MediationBinder.BindView<ConstructionPopupView>().ToMediator<ConstructionPopupMediator>();
            _MediationBinder.BindView<NewBuildingPopupView>().ToMediator<NewBuildingPopupMediator>();
            _MediationBinder.BindView<UpgradeBuildingPopupView>().ToMediator<UpgradeBuildingPopupMediator>();
            _MediationBinder.BindView<ResearchDetailPopupView>().ToMediator<ResearchDetailPopupMediator>();

            // The three overlay views are paired with their own mediators in the same way as the
            // popups.
            _MediationBinder.BindView<ProblemCleaningOverlayView>().ToMediator<ProblemCleaningOverlayMediator>();
            _MediationBinder.BindView<TutorialOverlayView>().ToMediator<TutorialOverlayMediator>();
            _MediationBinder.BindView<UIEffectsOverlayView>().ToMediator<UIEffectsOverlayMediator>();

            //Signals/Commands
            _SignalCommandBinder.BindSignal<UISystemSignals.PopupStateChanged, UISystemSignals.PopupStateChanged.Command>().
                ToCommand<TutorialCommands.PopupStateChanged>();
            // Closing all popups is routed to a tutorial starter command, while single popup state
            // changes above go to the tutorial command set.
            _SignalCommandBinder.BindSignal<UISystemSignals.AllPopupsClosed, UISystemSignals.AllPopupsClosed.Command>().
                ToCommand<TutorialStarterCommands.AllPopupsClosed>();

            // Building and research list selections in the UI are routed to tutorial commands
            // only.
            _SignalCommandBinder.BindSignal<UISignals.BuildingItemSelected, UISignals.BuildingItemSelected.Command>().
                ToCommand<TutorialCommands.BuildingItemSelected>();
            _SignalCommandBinder.BindSignal<UISignals.ResearchItemSelected, UISignals.ResearchItemSelected.Command>().
               ToCommand<TutorialCommands.ResearchItemSelected>();

            //Signals/Commands - UIEffect
            _SignalCommandBinder.BindSignal<UIEffectSignals.Request.FlyMoney, UIEffectSignals.Request.FlyMoney.Command>();
            // The fly-money and fly-gold effect signals are bound with no ToCommand, so only the
            // signal and its command type are registered.
            _SignalCommandBinder.BindSignal<UIEffectSignals.Request.FlyGold, UIEffectSignals.Request.FlyGold.Command>();

            //Utilities
            _Injector.AddBinding<UITargetUtils>().ToType<UITargetUtils>();

            //VM
            _Injector.AddBinding<FocusVMOpcodeHandler>().ToType<FocusVMOpcodeHandler>();

            // The Focus and UI opcode handlers bound here are the ones AddVMHandlers attaches to
            // the executer under the Focus and UI categories.
            _Injector.AddBinding<UIVMOpcodeHandler>().ToType<UIVMOpcodeHandler>();

            // The opcode signals are registered without follow-up commands, like the effect
            // signals above.
            _SignalCommandBinder.BindSignal<FocusVMSignals.FocusOpcode, FocusVMSignals.FocusOpcode.Command>();

            _SignalCommandBinder.BindSignal<UIVMSignals.UIOpcode, UIVMSignals.UIOpcode.Command>();
        }

        /// <summary>
        /// Binds the shared query utilities and the resource model taken from the context view,
        /// then runs one sub-binding method per game subsystem.
        /// </summary>
        private void GameBindings()
        {
            //Game Utilities
            _Injector.AddBinding<GameQueryUtils>().ToType<GameQueryUtils>();

            //Game Model
            _Injector.AddBinding<GameResourceModel>().ToValue(CastedContextView.GameResourceUtil.GetGameResourceModel());

            //sub - bindings
            GameDataBindings();
            // Save and load bindings come right after game data, ahead of the per-feature
            // subsystems.
            GameSaveBindings();

            GameBuildingBindings();
            GameDonationBindings();
            GameExperienceBindings();
            GameHappinessBindings();
            GameRegionBindings();
            GameResearchBindings();
            GameResidencyBindings();
            GameRewardBindings();
            GameSimulationBindings();
            GameWorldBindings();

            // View bindings run last, after every game subsystem has been bound.
            GameViewBindings();
        }

        private void GameDataBindings()
        {
            // A type-to-self binding. Launch resolves it in LoadGameData to fill the static
            // tables.
            _Injector.AddBinding<GameDataModel>().ToType<GameDataModel>();
        }

        private void GameSaveBindings()
        {
            _Injector.AddBinding<GameSaveModel>().ToType<GameSaveModel>();
            _Injector.AddBinding<GameSaveUtils>().ToType<GameSaveUtils>();

            // Each of the four save requests (load, unload, save, delete) maps to a same-named
            // command in GameSaveCommands.
            _SignalCommandBinder.BindSignal<GameSaveSignals.Request.LoadGame, GameSaveSignals.Request.LoadGame.Command>().
                ToCommand<GameSaveCommands.LoadGame>();
            _SignalCommandBinder.BindSignal<GameSaveSignals.Request.UnloadGame, GameSaveSignals.Request.UnloadGame.Command>().
                ToCommand<GameSaveCommands.UnloadGame>();
            _SignalCommandBinder.BindSignal<GameSaveSignals.Request.SaveGame, GameSaveSignals.Request.SaveGame.Command>().
              ToCommand<GameSaveCommands.SaveGame>();
            _SignalCommandBinder.BindSignal<GameSaveSignals.Request.DeleteSave, GameSaveSignals.Request.DeleteSave.Command>().
                ToCommand<GameSaveCommands.DeleteSave>();

            _SignalCommandBinder.BindSignal<GameSaveSignals.Response.GameLoaded, GameSaveSignals.Response.GameLoaded.Command>();
            // An unloaded game is the one save response that triggers a command, and it is a
            // simulation command rather than a save command.
            _SignalCommandBinder.BindSignal<GameSaveSignals.Response.GameUnloaded, GameSaveSignals.Response.GameUnloaded.Command>().
                ToCommand<GameSimulationCommands.GameUnloaded>();
            _SignalCommandBinder.BindSignal<GameSaveSignals.Response.GameSaved, GameSaveSignals.Response.GameSaved.Command>();
        }

        private void GameBuildingBindings()
        {
            _Injector.AddBinding<GameBuildingModel>().ToType<GameBuildingModel>();
            _Injector.AddBinding<GameBuildingUtils>().ToType<GameBuildingUtils>();

            // Build and upgrade requests each map to their own command; the responses below fan
            // out to reward and tutorial commands.
            _SignalCommandBinder.BindSignal<GameBuildingSignals.Request.BuildBuilding, GameBuildingSignals.Request.BuildBuilding.Command>().
                ToCommand<GameBuildingCommands.BuildBuilding>();
            _SignalCommandBinder.BindSignal<GameBuildingSignals.Request.UpgradeBuilding, GameBuildingSignals.Request.UpgradeBuilding.Command>().
                ToCommand<GameBuildingCommands.UpgradeBuilding>();
            // A completed build triggers two commands, the reward one listed first and the
            // tutorial one second.
            _SignalCommandBinder.BindSignal<GameBuildingSignals.Response.BuildingBuilt, GameBuildingSignals.Response.BuildingBuilt.Command>().
                ToCommand<GameRewardCommands.BuildingBuilt>().
                ToCommand<TutorialCommands.BuildingBuilt>();
            // Upgrades follow the same two-command route as builds.
            _SignalCommandBinder.BindSignal<GameBuildingSignals.Response.BuildingUpgraded, GameBuildingSignals.Response.BuildingUpgraded.Command>().
                ToCommand<GameRewardCommands.BuildingUpgraded>().
                ToCommand<TutorialCommands.BuildingUpgraded>();
        }

        private void GameDonationBindings()
        {
            _Injector.AddBinding<GameDonationModel>().ToType<GameDonationModel>();
            _Injector.AddBinding<GameDonationUtils>().ToType<GameDonationUtils>();

            // Selecting and redeeming a donation are separate requests, each with its own command.
            _SignalCommandBinder.BindSignal<GameDonationSignals.Request.SelectDonation, GameDonationSignals.Request.SelectDonation.Command>().
                ToCommand<GameDonationCommands.SelectDonation>();
            _SignalCommandBinder.BindSignal<GameDonationSignals.Request.RedeemSelectedDonation, GameDonationSignals.Request.RedeemSelectedDonation.Command>().
                ToCommand<GameDonationCommands.RedeemSelectedDonation>();

            // The three donation responses are registered with no commands attached.
            _SignalCommandBinder.BindSignal<GameDonationSignals.Response.DonationAdded, GameDonationSignals.Response.DonationAdded.Command>();
            _SignalCommandBinder.BindSignal<GameDonationSignals.Response.DonationSelected, GameDonationSignals.Response.DonationSelected.Command>();
            _SignalCommandBinder.BindSignal<GameDonationSignals.Response.DonationRedeemed, GameDonationSignals.Response.DonationRedeemed.Command>();
        }

        private void GameExperienceBindings()
        {
            _Injector.AddBinding<GameExperienceModel>().ToType<GameExperienceModel>();
            _Injector.AddBinding<GameExperienceUtils>().ToType<GameExperienceUtils>();

            // Only the level-up request has a command; experience itself is reported through the
            // response signals.
            _SignalCommandBinder.BindSignal<GameExperienceSignals.Request.LevelUp, GameExperienceSignals.Request.LevelUp.Command>().
                ToCommand<GameExperienceCommands.LevelUp>();

            // Gained experience triggers only a tutorial starter command.
            _SignalCommandBinder.BindSignal<GameExperienceSignals.Response.ExperienceGained, GameExperienceSignals.Response.ExperienceGained.Command>().
                ToCommand<TutorialStarterCommands.ExperienceGained>();
            // A level-up fans out to six commands across happiness, world, tutorial starter,
            // tutorial, research and reward, in the order listed.
            _SignalCommandBinder.BindSignal<GameExperienceSignals.Response.LevelledUp, GameExperienceSignals.Response.LevelledUp.Command>().
                ToCommand<GameHappinessCommands.LevelledUp>().
                ToCommand<GameWorldCommands.LevelledUp>().
                ToCommand<TutorialStarterCommands.LevelledUp>().
                ToCommand<TutorialCommands.LevelledUp>().
                ToCommand<GameResearchCommands.LevelledUp>().
                ToCommand<GameRewardCommands.LevelledUp>();
        }

        private void GameHappinessBindings()
        {
            _Injector.AddBinding<GameHappinessModel>().ToType<GameHappinessModel>();
            _Injector.AddBinding<GameHappinessUtils>().ToType<GameHappinessUtils>();

            // Problem solving is the only happiness request, mapped to its own command.
            _SignalCommandBinder.BindSignal<GameHappinessSignals.Requests.StartProblemSolving, GameHappinessSignals.Requests.StartProblemSolving.Command>().
                ToCommand<GameHappinessCommands.StartProblemSolving>();

            _SignalCommandBinder.BindSignal<GameHappinessSignals.Response.ProblemRemoved, GameHappinessSignals.Response.ProblemRemoved.Command>();
            // A happiness increase is routed to the donation commands, linking the happiness and
            // donation subsystems.
            _SignalCommandBinder.BindSignal<GameHappinessSignals.Response.HappinessIncreased, GameHappinessSignals.Response.HappinessIncreased.Command>().
                ToCommand<GameDonationCommands.HappinessIncreased>();
            // Unlocking happiness only triggers the tutorial starter command.
            _SignalCommandBinder.BindSignal<GameHappinessSignals.Response.HappinessUnlocked, GameHappinessSignals.Response.HappinessUnlocked.Command>().
                ToCommand<TutorialStarterCommands.HappinessUnlocked>();
        }

        private void GameRegionBindings()
        {
            _Injector.AddBinding<GameRegionModel>().ToType<GameRegionModel>();
            _Injector.AddBinding<GameRegionUtils>().ToType<GameRegionUtils>();

            // Selecting and purchasing a region tier are separate requests, each with its own
            // command.
            _SignalCommandBinder.BindSignal<GameRegionSignals.Request.SelectRegionTier, GameRegionSignals.Request.SelectRegionTier.Command>().
                ToCommand<GameRegionCommands.SelectRegionTier>();
            _SignalCommandBinder.BindSignal<GameRegionSignals.Request.PurchaseRegionTier, GameRegionSignals.Request.PurchaseRegionTier.Command>().
                ToCommand<GameRegionCommands.PurchaseRegionTier>();

            // The three region responses are registered with no commands attached.
            _SignalCommandBinder.BindSignal<GameRegionSignals.Response.RegionTierUnlocked, GameRegionSignals.Response.RegionTierUnlocked.Command>();
            _SignalCommandBinder.BindSignal<GameRegionSignals.Response.RegionTierSelected, GameRegionSignals.Response.RegionTierSelected.Command>();
            _SignalCommandBinder.BindSignal<GameRegionSignals.Response.RegionTierPurchased, GameRegionSignals.Response.RegionTierPurchased.Command>();
        }

        private void GameResearchBindings()
        {
            // Research uses a single request; its two responses below drive tutorial commands
            // only.
            _Injector.AddBinding<GameResearchModel>().ToType<GameResearchModel>();
            _Injector.AddBinding<GameResearchUtils>().ToType<GameResearchUtils>();

            _SignalCommandBinder.BindSignal<GameResearchSignals.Request.PerformResearch, GameResearchSignals.Request.PerformResearch.Command>().
                ToCommand<GameResearchCommands.PerformResearch>();

            // A research unlock triggers the tutorial starter command, while a performed research
            // triggers the tutorial command.
            _SignalCommandBinder.BindSignal<GameResearchSignals.Response.ResearchUnlocked, GameResearchSignals.Response.ResearchUnlocked.Command>().
                ToCommand<TutorialStarterCommands.ResearchUnlocked>();
            _SignalCommandBinder.BindSignal<GameResearchSignals.Response.ResearchPerformed, GameResearchSignals.Response.ResearchPerformed.Command>().
                ToCommand<TutorialCommands.ResearchPerformed>();
        }

        private void GameResidencyBindings()
        {
            // Residency has no request signal here, only the NewResidencies response with no
            // command.
            _Injector.AddBinding<GameResidencyModel>().ToType<GameResidencyModel>();
            _Injector.AddBinding<GameResidencyUtils>().ToType<GameResidencyUtils>();

            _SignalCommandBinder.BindSignal<GameResidencySignals.Response.NewResidencies, GameResidencySignals.Response.NewResidencies.Command>();
        }

        private void GameRewardBindings()
        {
            // Reward bindings consist only of the utilities. Reward work is triggered through the
            // GameRewardCommands routed from the building and experience responses.
            _Injector.AddBinding<GameRewardUtils>().ToType<GameRewardUtils>();
        }

        private void GameSimulationBindings()
        {
            // The simulation subsystem has the largest request set: start, pause, resume, stop and
            // redeeming offline earnings.
            _Injector.AddBinding<GameSimulationModel>().ToType<GameSimulationModel>();
            _Injector.AddBinding<GameSimulationUtils>().ToType<GameSimulationUtils>();

            _SignalCommandBinder.BindSignal<GameSimulationSignals.Request.StartSimulation, GameSimulationSignals.Request.StartSimulation.Command>().
                ToCommand<GameSimulationCommands.StartSimulation>();
            _SignalCommandBinder.BindSignal<GameSimulationSignals.Request.PauseSimulation, GameSimulationSignals.Request.PauseSimulation.Command>().
                ToCommand<GameSimulationCommands.PauseSimulation>();
            _SignalCommandBinder.BindSignal<GameSimulationSignals.Request.ResumeSimulation, GameSimulationSignals.Request.ResumeSimulation.Command>().
                ToCommand<GameSimulationCommands.ResumeSimulation>();
            _SignalCommandBinder.BindSignal<GameSimulationSignals.Request.StopSimulation, GameSimulationSignals.Request.StopSimulation.Command>().
                ToCommand<GameSimulationCommands.StopSimulation>();
            // Redeeming offline earnings is handled by the simulation commands rather than by a
            // separate subsystem.
            _SignalCommandBinder.BindSignal<GameSimulationSignals.Request.RedeemOfflineEarning, GameSimulationSignals.Request.RedeemOfflineEarning.Command>().
                ToCommand<GameSimulationCommands.RedeemOfflineEarning>();

            // The money and gold spend and earn responses carry no commands, except earned money,
            // which triggers the tutorial starter.
            _SignalCommandBinder.BindSignal<GameSimulationSignals.Response.MoneySpend, GameSimulationSignals.Response.MoneySpend.Command>();
            _SignalCommandBinder.BindSignal<GameSimulationSignals.Response.MoneyEarned, GameSimulationSignals.Response.MoneyEarned.Command>().
                ToCommand<TutorialStarterCommands.MoneyEarned>();
            _SignalCommandBinder.BindSignal<GameSimulationSignals.Response.GoldSpend, GameSimulationSignals.Response.GoldSpend.Command>();
            _SignalCommandBinder.BindSignal<GameSimulationSignals.Response.GoldEarned, GameSimulationSignals.Response.GoldEarned.Command>();

            // The simulation opcode signal and its handler are bound together. AddVMHandlers
            // attaches this handler under the Simulation category.
            _SignalCommandBinder.BindSignal<GameSimulationSignals.VM.SimulationOpcode, GameSimulationSignals.VM.SimulationOpcode.Command>();
            _Injector.AddBinding<SimulationVMOpcodeHandler>().ToType<SimulationVMOpcodeHandler>();
        }


        /// <summary>
        /// Binds world node selection requests and responses, plus the World opcode signal and its
        /// handler.
        /// </summary>
        private void GameWorldBindings()
        {
            _Injector.AddBinding<GameWorldModel>().ToType<GameWorldModel>();
            _Injector.AddBinding<GameWorldUtils>().ToType<GameWorldUtils>();

            // Node selection and unselection requests each map to their own world command.
            _SignalCommandBinder.BindSignal<GameWorldSignals.Request.SelectNode, GameWorldSignals.Request.SelectNode.Command>().
                ToCommand<GameWorldCommands.SelectNode>();
            _SignalCommandBinder.BindSignal<GameWorldSignals.Request.UnselectNode, GameWorldSignals.Request.UnselectNode.Command>().
                ToCommand<GameWorldCommands.UnselectNode>();

            // Only node selection reaches the tutorial; unselection has no command.
            _SignalCommandBinder.BindSignal<GameWorldSignals.Response.NodeSelected, GameWorldSignals.Response.NodeSelected.Command>().
                ToCommand<TutorialCommands.NodeSelected>();
            _SignalCommandBinder.BindSignal<GameWorldSignals.Response.NodeUnselected, GameWorldSignals.Response.NodeUnselected.Command>();

            // The World opcode handler bound here is attached under the World category in
            // AddVMHandlers.
            _SignalCommandBinder.BindSignal<GameWorldSignals.VM.WorldOpcode, GameWorldSignals.VM.WorldOpcode.Command>();
            _Injector.AddBinding<WorldVMOpcodeHandler>().ToType<WorldVMOpcodeHandler>();
        }

        /// <summary>
        /// Binds the game view model, the load and animation signals and the pairing of GameView
        /// with its mediator.
        /// </summary>
        private void GameViewBindings()
        {
            _Injector.AddBinding<GameViewModel>().ToType<GameViewModel>();

            // Load completion goes only to the tutorial starter; animation start goes only to the
            // game view command.
            _SignalCommandBinder.BindSignal<GameViewSignals.GameLoadCompleted, GameViewSignals.GameLoadCompleted.Command>().
                ToCommand<TutorialStarterCommands.GameLoadCompleted>();
            _SignalCommandBinder.BindSignal<GameViewSignals.GameAnimationStarted, GameViewSignals.GameAnimationStarted.Command>().
                ToCommand<GameViewCommands.GameAnimationStarted>();
            // Animation completion fans out to the game view, tutorial starter and happiness
            // commands, in the order listed.
            _SignalCommandBinder.BindSignal<GameViewSignals.GameAnimationCompleted, GameViewSignals.GameAnimationCompleted.Command>().
                ToCommand<GameViewCommands.GameAnimationCompleted>().
                ToCommand<TutorialStarterCommands.GameAnimationCompleted>().
                ToCommand<GameHappinessCommands.GameAnimationCompleted>();

            //Views
            _MediationBinder.BindView<GameView>().ToMediator<GameMediator>();
        }

        /// <summary>
        /// Binds tutorial state, the loaded tutorial data, the tutorial utilities, the continue
        /// signal and the tutorial opcode handler with its program signals.
        /// </summary>
        private void TutorialBindings()
        {
            //Models
            _Injector.AddBinding<TutorialModel>().ToType<TutorialModel>();
            // The data model is taken from the loader while bindings are made; Launch calls the
            // loader's LoadData afterwards.
            _Injector.AddBinding<TutorialDataModel>().ToValue(CastedContextView.TutorialDataLoader.GetModel());

            //Utils
            _Injector.AddBinding<TutorialUtils>().ToType<TutorialUtils>();

            //Signals/Commands
            _SignalCommandBinder.BindSignal<TutorialSignals.ContinueTutorial, TutorialSignals.ContinueTutorial.Command>().
                ToCommand<TutorialCommands.ContinueTutorial>();

            // The tutorial opcode handler is attached to the executer under the Tutorial category
            // in AddVMHandlers; the three program signals carry no commands.
            _Injector.AddBinding<TutorialVMOpcodeHandler>().ToType<TutorialVMOpcodeHandler>();
            _SignalCommandBinder.BindSignal<TutorialVMSignals.TutorialProgramStarted, TutorialVMSignals.TutorialProgramStarted.Command>();
            _SignalCommandBinder.BindSignal<TutorialVMSignals.TutorialOpcode, TutorialVMSignals.TutorialOpcode.Command>();
            _SignalCommandBinder.BindSignal<TutorialVMSignals.TutorialProgramCompleted, TutorialVMSignals.TutorialProgramCompleted.Command>();
        }

        /// <summary>
        /// Resolves the user data service and the concrete settings model bound in SettingBindings.
        /// Settings are reset to defaults when they cannot be read.
        /// </summary>
        private void LoadSettings()
        {
            IUserDataService userDataService = _Injector.GetInstance<IUserDataService>();
            IdlemayorSettingsModel settingsModel = _Injector.GetInstance<IdlemayorSettingsModel>();


            // When LoadFromFile returns false, the model is reset and immediately stored, so the
            // next start finds a file holding the defaults.
            if (!userDataService.LoadFromFile(settingsModel))
            {
                settingsModel.Reset();
                userDataService.StoreToFile(settingsModel);
            }
        }

        /// <summary>
        /// Maps each opcode category to the HandleVMOpcode method of the handler instance resolved
        /// here. Five categories are registered: World, Simulation, Focus, UI and Tutorial.
        /// </summary>
        private void AddVMHandlers()
        {
            VMProgramExecuter exec = _Injector.GetInstance<VMProgramExecuter>();
            // Each handler type was bound in an earlier binding method: World and Simulation in
            // the game bindings, Focus and UI in UIBindings, and Tutorial in TutorialBindings.
            exec.AddHandler(VMOpcodeCategoryTypes.World, _Injector.GetInstance<WorldVMOpcodeHandler>().HandleVMOpcode);
            exec.AddHandler(VMOpcodeCategoryTypes.Simulation, _Injector.GetInstance<SimulationVMOpcodeHandler>().HandleVMOpcode);
            exec.AddHandler(VMOpcodeCategoryTypes.Focus, _Injector.GetInstance<FocusVMOpcodeHandler>().HandleVMOpcode);
            exec.AddHandler(VMOpcodeCategoryTypes.UI, _Injector.GetInstance<UIVMOpcodeHandler>().HandleVMOpcode);
            exec.AddHandler(VMOpcodeCategoryTypes.Tutorial, _Injector.GetInstance<TutorialVMOpcodeHandler>().HandleVMOpcode);
        }

        /// <summary>
        /// Fills the shared game data model with fixed tables and reports success. As written,
        /// every path ends in return true.
        /// </summary>
        private bool LoadGameData()
        {
            // The same model instance is reused for every Add and Set call below.
            GameDataModel gameDataModel = _Injector.GetInstance<GameDataModel>();

            //Buildings
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.CityHall, new Price(10, 0), 1.15, 5, 1, 0.5, 1));
            // Every building after CityHall lists CityHall as a trailing type argument, and from
            // PowerPlant on WaterWorks is listed as well; CityHall lists none.
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.WaterWorks, new Price(240, 0), 1.15, 10, 1, 1.5, 2, BuildingTypes.CityHall));
            // Across the rows, each Price first argument is 24 times the previous one (10, 240,
            // 5760, 138240). The fourth argument doubles (5, 10, 20), the sixth grows fourfold
            // after the first step (1.5, 6, 24) and the seventh counts up by one.
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.PowerPlant, new Price(5760, 0), 1.15, 20, 1, 6, 3, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.FireStation, new Price(138240, 0), 1.15, 40, 1, 24, 4, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.PoliceHQ, new Price(3317760, 0), 1.15, 80, 1, 96, 5, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.HighSchool, new Price(79626240, 0), 1.15, 160, 1, 384, 6, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.TransportHub, new Price(1911029760, 0), 1.15, 320, 1, 1536, 7, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.Hospital, new Price(45864714240, 0), 1.15, 640, 1, 6144, 8, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.PostOffice, new Price(1100753141760, 0), 1.15, 1280, 1, 24576, 9, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.CityPark, new Price(26418075402240, 0), 1.15, 2560, 1, 98304, 10, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.Museum, new Price(634033809653760, 0), 1.15, 5120, 1, 393216, 11, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.TvTower, new Price(15216811431690200, 0), 1.15, 10240, 1, 1572864, 12, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.Stadium, new Price(365203474360566000, 0), 1.15, 20480, 1, 6291456, 13, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            // From CityCollege on the price literals carry the d suffix, making them double. The
            // last two values exceed the range of every integer type and could not be written as
            // integer literals.
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.CityCollege, new Price(8764883384653580000d, 0), 1.15, 40960, 1, 25165824, 14, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.CultureCenter, new Price(210357201231686000000d, 0), 1.15, 81920, 1, 100663296, 15, BuildingTypes.CityHall, BuildingTypes.WaterWorks));
            gameDataModel.AddBuilding(new BuildingDataVO(BuildingTypes.Airport, new Price(5048572829560460000000d, 0), 1.15, 163840, 1, 402653184, 16, BuildingTypes.CityHall, BuildingTypes.WaterWorks));

            //Research
            gameDataModel.AddResearch(new ResearchDataVO(GameResearchTypes.ProfessionalBookkeeping, ResearchEffects.TotalTaxAddMultiplier, 0.5, new Price(0, 10)));
            // Research entries put their cost in the second Price argument and leave the first at
            // 0, the reverse of the building prices.
            gameDataModel.AddResearch(new ResearchDataVO(GameResearchTypes.ManifestDestiny, ResearchEffects.RegionPriceDropMultiplier, 0.05, new Price(0, 15)));

            //ExperienceLevels
            gameDataModel.SetLevelMaxExperience(new long[] { 0, 25, 65, 125, 200, 300, 415, 545, 690, 850, 1025, 1225, 1450, 1700, 1975, 2250 });

            //Regions
            gameDataModel.SetRegionTiers(new int[,]
            {
                { 0,0,3,3 },
                { 0,0,2,4 },
                { 1,1,2,4 },
                { 6,6,5,5 }
            });

            // A 4x4 grid like the tier layout above, with every cell set to 1.
            gameDataModel.SetRegionUserNode(new int[,]
            {
                { 1, 1, 1, 1 },
                { 1, 1, 1, 1 },
                { 1, 1, 1, 1 },
                { 1, 1, 1, 1 }
            });

            // Seven tier prices, one for each tier value 0 to 6 used in the grid. After the free
            // first entry each price is 100 times the previous one (1000000, then 100000000).
            gameDataModel.SetRegionTierPrices(new Price[]
            {
                new Price(0, 0),
                new Price(1000000, 0),
                new Price(100000000, 0),
                new Price(10000000000, 0),
                new Price(1000000000000, 0),
                new Price(100000000000000, 0),
                new Price(10000000000000000, 0)
            });

            // Seven unlock levels, one per tier value: 1, then odd levels rising by two from 5 to
            // 15.
            gameDataModel.SetRegionTierUnlockLevels(new int[] { 1, 5, 7, 9, 11, 13, 15 });

            // Seven names, matching the seven prices and seven unlock levels entry for entry.
            gameDataModel.SetRegionTierNames(new string[] { "Downtown", "Greendale Park", "Winnows", "Weston Heap", "Clefton Heights", "Upper Banks", "East Run" });

            // There is no failure path above, so Launch always proceeds to instantiate the views.
            return true;
        }
    }
}
