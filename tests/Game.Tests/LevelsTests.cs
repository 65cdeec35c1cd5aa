using System.Collections.Generic;
using System.Linq;
using PrineBex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class LevelsTests : GameTest
    {
        /// <summary>The services FrameWork.OnInitialized builds, with the boot scene's camera.</summary>
        public LevelsTests()
        {
            Services();
            Frames(2);
        }

        /// <summary>
        /// Matches on the clip's name, so id is the clip asset name.
        /// </summary>
        static bool MusicPlaying(string id) => Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying && a.clip != null && a.clip.name == id);

        /// <summary>Loads a level and, once its scene is active, adds the objects the scene would hold.</summary>
        bool fadedOut, sawLoadingView;

        Hero LoadLevel(string level, DoorId door)
        {
            Visitor.Level.LoadScene(level, new LevelProperty { hasData = true, level = level, door = door });
            Hero hero = null;
            // Steps at most 120 frames until the game view shows. The fade and the loading view
            // are transient, so they are recorded on every step.
            for (int i = 0; i < 120 && !Visitor.View.IsCurrentView<ExampleGameView>(); i++)
            {
                Engine.Step();
                fadedOut |= Visitor.CameraFade.IsBusy && Visitor.CameraFade.IsShow;
                sawLoadingView |= Visitor.View.IsCurrentView<ExampleLoadingView>();
                // Hero, Door and HeroSizeControl are created once the level scene is active. The
                // door at (3, 1, 0) is where the hero ends up.
                if (hero == null && SceneManager.GetActiveScene().name == level)
                {
                    hero = new GameObject("Hero").AddComponent<Hero>();
                    var doorGo = new GameObject("Door");
                    doorGo.transform.position = new Vector3(3, 1, 0);
                    doorGo.AddComponent<Door>().curDoor = door;
                    new GameObject("Size").AddComponent<HeroSizeControl>();
                }
            }
            // Extra frames let the fade-in finish and the music start.
            Frames(40);
            return hero;
        }

        [Fact]
        public void LoadingALevelFadesLoadsItsSceneShowsTheGameViewSavesItAndPlaysItsMusic()
        {
            var hero = LoadLevel("Level1", DoorId.door1);

            Assert.True(fadedOut);
            Assert.True(sawLoadingView);
            Assert.Equal("Level1", SceneManager.GetActiveScene().name);
            Assert.True(Visitor.View.IsCurrentView<ExampleGameView>());
            Assert.Equal("Level1", Visitor.GameSaveData.CurrentLevel);
            Assert.True(MusicPlaying("Bgm_bg1"));
            Assert.False(Visitor.CameraFade.IsShow);
            Assert.NotNull(hero.HeroSizeCtl);
            Assert.Equal(new Vector3(3, 1, 0), hero.transform.position);
        }

        [Fact]
        public void BackToMenuLoadsTheEmptySceneAndShowsTheMenu()
        {
            LoadLevel("Level1", DoorId.door1);
            Visitor.Level.BackToMenu();
            Frames(30);

            Assert.Equal("Empty", SceneManager.GetActiveScene().name);
            Assert.True(Visitor.View.IsCurrentView<ExampleUIMenuView>());
            Assert.False(Visitor.CameraFade.IsShow);
        }

        [Fact]
        public void BackToMenuWhileALevelLoadsKeepsTheMenu()
        {
            // Runs the same sequence for the base manager and ExampleLevelManager; Visitor.Level
            // is swapped so view code uses that manager.
            foreach (var level in new BaseLevelManager[] { Visitor.Level, new ExampleLevelManager() })
            {
                Visitor.Level = level;
                level.LoadScene("Level1");
                // BackToMenu is called while the loading view shows, in the middle of the load.
                for (int i = 0; i < 60 && !Visitor.View.IsCurrentView<ExampleLoadingView>(); i++) Engine.Step();
                level.BackToMenu();
                Frames(60);
                Assert.True(Visitor.View.IsCurrentView<ExampleUIMenuView>());
                Assert.Equal("Empty", SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void ASavedLevelIsReloadedAtTheStartAndNoneMeansNoReload()
        {
            // With no saved level ReloadLevel returns false and loads nothing.
            Assert.False(LevelObject.ReloadLevel());
            Visitor.GameSaveData.CurrentLevel = "Level2";

            Assert.True(LevelObject.ReloadLevel());
            Frames(60);
            Assert.Equal("Level2", SceneManager.GetActiveScene().name);
            Assert.True(Visitor.View.IsCurrentView<ExampleGameView>());
        }

        [Fact]
        public void StateMachineEntersItsFirstStateAndChangesStateOnItsTrigger()
        {
            // Built inactive so states and actions are in place before the machine starts.
            // Activation enters state 0.
            var machineGo = Inactive("Machine");
            var machine = machineGo.AddComponent<EgoStateMachine>();
            var states = new SimpleState[2];
            var actions = new TriggerAction[2];
            var log = new List<string>();
            for (int i = 0; i < 2; i++)
            {
                states[i] = new GameObject("S" + i).AddComponent<SimpleState>();
                states[i].transform.SetParent(machineGo.transform);
                actions[i] = new GameObject("T" + i).AddComponent<TriggerAction>();
                actions[i].transform.SetParent(states[i].transform);
                int index = i;
                actions[i].exitEvent = new UnityEngine.Events.UnityEvent();
                actions[i].exitEvent.AddListener(() => log.Add("exit" + index));
                states[i].actions = new List<BaseAction> { actions[i] };
            }
            machine.totalStates = states;
            machine.OnStateChanged += () => log.Add("changed" + machine.CurrentIndex);
            machineGo.SetActive(true);
            Frames(2);
            Assert.Equal(0, machine.CurrentIndex);
            Assert.True(actions[0].IsEnter);

            var change = new GameObject("Change").AddComponent<ChangeStateTrigger>();
            change.stateMachine = machine;
            change.newIndex = 1;
            change.TurnOn();
            Frames(2);

            Assert.Equal(1, machine.CurrentIndex);
            Assert.True(actions[1].IsEnter);
            Assert.False(actions[0].IsEnter);
            // On a change the old state's exit event runs before OnStateChanged reports the new
            // index. "changed0" comes from the first entry.
            Assert.Equal(new[] { "changed0", "exit0", "changed1" }, log);
        }

        [Fact]
        public void ATapSendsTheHeroAMoveToThePickedWorldPointAndItWalksThere()
        {
            var hero = LoadLevel("Level1", DoorId.door1);
            new GameObject("ObjectControl").AddComponent<ObjectControl>().touchFixLayer = -1;
            Vector3 moveTo = Vector3.zero;
            Visitor.GameState.AddListener<Vector3>(GameStateController.Event_MoveTo, p => moveTo = p);
            var target = new Vector3(-2, 1.5f, 0);

            var tap = new GameObject("TapArea").AddComponent<TapArea>();
            // The screen point comes from the world target through Camera.main, so the picked
            // point should round-trip to within 0.01.
            tap.OnPointerClick(new PointerEventData(null) { position = Camera.main.WorldToScreenPoint(target) });
            Assert.True((moveTo - target).magnitude < 0.01f);
            Frames(120);
            Assert.True((hero.transform.position - target).magnitude < 0.01f);
            // Walking left from x 3 to x -2 leaves the hero with a negative x scale.
            Assert.True(hero.transform.localScale.x < 0);

            // After DelayTakeOverControl a tap sends no move and moveTo stays zero.
            Visitor.GameState.DelayTakeOverControl();
            moveTo = Vector3.zero;
            tap.OnPointerClick(new PointerEventData(null) { position = Camera.main.WorldToScreenPoint(Vector3.one) });
            Assert.Equal(Vector3.zero, moveTo);
        }
    }
}
