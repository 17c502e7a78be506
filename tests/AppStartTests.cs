/*
 * Checks start-up from the boot scene. A boot load should log launch telemetry, give the flow its
 * loading screen prefab, create the overlay and end on the event quests scene with the first
 * quest's text shown. A missing GameInitializer asset should only log a warning, and launch still
 * goes on. A module initializer whose singleton already exists should report success without
 * configuring that singleton again.
 */
using System.IO;
using PocketPonies.QuestSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static World;

public class AppStartTests
{
    [Fact]
    public void BootRunsTheModulesAndGameInitializerThenTheFlowOpensTheEventQuests()
    {
        Reset();
        string log = Log(() => Load(Program.BOOT_SCENE));

        Assert.Contains("Telemetry: Launch", log);
        Assert.Equal("LoadingScreen", FlowManager.Instance.LoadingScreenPrefab.name);
        Assert.NotNull(Find("Overlay(Clone)"));
        Assert.Equal(Program.EVENT_QUESTS_SCENE, SceneManager.GetActiveScene().name);
        Assert.Equal("Win 3 races", Text("EQ_1/Description/Text"));
    }

    [Fact]
    public void WithoutTheGameInitializerAssetItWarnsAndStillLaunches()
    {
        Reset();
        // The asset sits beside the test binaries, so renaming it on disk makes the initializer's
        // resource lookup fail for this one test.
        string asset = Path.Combine(System.AppContext.BaseDirectory, "Resources/Initialization/GameInitializer.json");
        string moved = asset.Replace("GameInitializer", "Moved");
        File.Move(asset, moved);
        try
        {
            string log = Log(() => Load(Program.BOOT_SCENE));

            Assert.Contains("Missing GameInitializer (\"Resources/Initialization/GameInitializer\").", log);
            Assert.Contains("Telemetry: Launch", log);
            Assert.NotNull(Object.FindObjectOfType<EventQuestsScreenView>());
        }
        finally
        {
            // Moving the file back in finally keeps later tests working even when an assertion
            // above fails.
            File.Move(moved, asset);
        }
    }

    [Fact]
    public void AModuleAlreadyUpIsNotInitializedAgainButSucceeds()
    {
        Reset();
        // The FlowManager now exists before its initializer runs. A null LoadingScreenPrefab
        // afterwards shows Initialize reported success without setting the module up again.
        SingletonComponent<FlowManager>.PrewarmInstance();
        var initializer = Resources.Load<FlowManagerInitializer>("Initialization/FlowManagerInitializer");
        bool succeeded = false;
        initializer.Succeeded += _ => succeeded = true;

        initializer.Initialize();

        Assert.True(succeeded);
        Assert.Null(FlowManager.Instance.LoadingScreenPrefab);
    }
}
