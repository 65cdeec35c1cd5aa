/*
 * Level loading built on BaseLevelManager. OnLoadHandle records the optional LevelProperty and
 * fades the camera out. A single coroutine then loads the scene, reusing a preloaded operation if
 * there is one. When the load finishes, LevelEntered records the level in the save data, binds the
 * hero's size controller, changes the music, restarts the global effects and finishes any
 * teleport. Teleporting preloads the target while the hero plays its teleport-out, and the flag
 * clears only after the teleport-in. OnBackToMenu cancels a running load and clears the per-level
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace PrineBex
{
    public class MonsterLevelManager : BaseLevelManager
    {
        // 进入关卡的门
        private LevelProperty levelProperty;
        // 预加载场景
        private AsyncOperation preloadLevelOp;
        /// <summary>
        /// Only one load coroutine runs at a time; BeginLoad and OnBackToMenu stop the previous
        /// one.
        /// </summary>
        private Coroutine _loadingCor;
        // 当前背景音乐
        private string _currentMusicId;
        private Hero hero;
        // 是否正在传送
        private bool isOnTeleport;
        /// <summary>
        /// 当前关卡主角
        /// </summary>
        public Hero CurrentHero
        {
            get
            {
                // The hero is looked up by a scene search and then cached until LevelExit clears
                // it.
                if (hero == null)
                {
                    hero = Object.FindObjectOfType<Hero>();
                }
                return hero;
            }
        }

        private readonly List<BaseGlobalEffect> _globalEffects = new List<BaseGlobalEffect>();

        public MonsterLevelManager()
        {
            AppendGlobalEffect(new GlobalRandomBreatheAudioEffect(10, 20));
        }

        protected override void OnLoadHandle(string sceneName, object levelParam = null)
        {
            // Any other parameter, including null, marks hasData false, so DoorShowed will not
            // place the hero.
            if (levelParam is LevelProperty)
            {
                levelProperty = (LevelProperty)levelParam;
            }
            else
            {
                this.levelProperty.hasData = false;
            }
            //场景关闭渐变效果
            Visitor.CameraFade.FadeOut(0.1f, () => { BeginLoad(sceneName); });
        }

        /// <summary>
        /// 预加载某个场景
        /// </summary>
        /// <param name="sceneName"></param>
        public void PreloadScene(string sceneName)
        {
            Visitor.Driver.StartCoroutine(PreloadLevelHandle(sceneName));
        }

        /// <summary>
        /// 门被创建后，门通知自己，供关卡判断是否设置英雄出生位置
        /// </summary>
        public void DoorShowed(Door door)
        {
            // Each door that is created reports here. The first door matching the recorded DoorId
            // places the hero and clears hasData, so later doors are ignored. DoorId.none clears
            // the flag without placing the hero.
            if (levelProperty.hasData)
            {
                if (!levelProperty.door.Equals(DoorId.none))
                {
                    if (door.curDoor == levelProperty.door)
                    {
                        levelProperty.hasData = false;
                        door.HeroOut(CurrentHero);
                    }
                }
                else
                {
                    levelProperty.hasData = false;
                }
            }
        }

        /// <summary>
        /// 预加载某个关卡
        /// </summary>
        /// <param name="toLevel"></param>
        /// <returns></returns>
        private IEnumerator PreloadLevelHandle(string toLevel)
        {
            yield return new WaitForEndOfFrame();
            preloadLevelOp = SceneManager.LoadSceneAsync(toLevel);
            // With activation off, the scene loads but is not switched in until LoadLevelHandle
            // sets allowSceneActivation to true.
            preloadLevelOp.allowSceneActivation = false;
        }


        private void BeginLoad(string sceneName)
        {
            StartLoading();
            if (_loadingCor != null)
                Visitor.Driver.StopOneCoroutine(_loadingCor);
            _loadingCor = Visitor.Driver.StartOneCoroutine(LoadLevelHandle(sceneName));
        }

        private IEnumerator LoadLevelHandle(string toLevel)
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            AsyncOperation async;
            if (preloadLevelOp != null)
            {
                async = preloadLevelOp;
                preloadLevelOp = null;
            }
            else
            {
                async = SceneManager.LoadSceneAsync(toLevel);
            }
            async.allowSceneActivation = true;

            // isDone is polled once per frame until the scene is active.
            while (!async.isDone)
            {
                yield return null;
            }
            OnLoadComplete();
        }

        protected override void OnBackToMenu()
        {
            // A level load still running is cancelled, so its completion cannot switch to the
            // game view over the menu.
            if (_loadingCor != null)
                Visitor.Driver.StopOneCoroutine(_loadingCor);
            LevelExit();
            Visitor.CameraFade.FadeIn(0.5f);
            // 保证关闭当前场景
            Visitor.Loader.LoadScene("Empty", LoadSceneMode.Single);
            Visitor.View.ChangeView(ExampleUIMenuView.Instance);
        }

        private void StartLoading()
        {
            Visitor.View.ChangeView(ExampleLoadingView.Instance);
        }

        private void OnLoadComplete()
        {
            Visitor.CameraFade.FadeIn(0.5f);
            Visitor.View.ChangeView(ExampleGameView.Instance);
            LevelEntered();
        }

        private void LevelEntered()
        {
            // Every sound is stopped before the new level's music and effects start.
            Visitor.Audio.Sound.StopAll();
            //记录进入的关卡名
            Visitor.GameSaveData.CurrentLevel = CurrentSceneName;
            Visitor.GameSaveData.SetLevelIsEntered(CurrentSceneName);
            //关联主角的体型控制器
            HeroSizeControl sizeControl = Object.FindObjectOfType<HeroSizeControl>();
            Hero currentHero = CurrentHero;
            if (currentHero != null)
            {
                currentHero.HeroSizeCtl = sizeControl;
            }

            ChangeBgm();
            RestartGlobalEffect();
            // The teleport-in plays only when this level was reached through TeleportToScene.
            if (isOnTeleport)
            {
                TeleportEntered();
            }
        }
        /// <summary>
        /// 改变背景音乐
        /// </summary>
        private void ChangeBgm()
        {
            LevelVO vo = CSVConfig<LevelVO, LevelCfg>.Instance.GetData(CurrentSceneName);
            // A level with no config or an empty audio id stops the music. For example, if levels
            // A and B both use audio "m1", entering B returns early and A's music keeps playing.
            if (vo != null && !string.IsNullOrEmpty(vo.AudioId))
            {
                if (_currentMusicId == vo.AudioId)
                {
                    return;
                }
                _currentMusicId = vo.AudioId;
                Visitor.Audio.Music.FadeChangeBgm(vo.AudioId, 1f, true);
            }
            else
            {
                Visitor.Audio.Music.StopBgm();
            }
        }
        private void LevelExit()
        {
            hero = null;
            _currentMusicId = null;
            ClearGlobalEffect();
        }

        /// <summary>
        /// 是否正在传送
        /// </summary>
        public bool IsOnTeleport
        {
            get { return isOnTeleport; }
        }

        /// <summary>
        /// 传送到某个场景
        /// </summary>
        /// <param name="sceneName"></param>
        public void TeleportToScene(string sceneName)
        {
            // The flag blocks a second teleport until TeleportEntered's callback clears it.
            if (isOnTeleport)
                return;
            isOnTeleport = true;
            PreloadScene(sceneName);
            // The preload runs while the teleport-out plays, and the load starts only in that
            // animation's callback.
            CurrentHero.TeleportOut(() => { LoadScene(sceneName); });
        }

        private void TeleportEntered()
        {
            CurrentHero.TeleportIn(() => { isOnTeleport = false; });
        }

        private void ClearGlobalEffect()
        {
            if (_globalEffects.Count == 0)
                return;
            foreach (BaseGlobalEffect effect in _globalEffects)
            {
                effect.ClearEffect();
            }
        }

        private void StartGlobalEffect()
        {
            if (_globalEffects.Count == 0)
                return;
            foreach (BaseGlobalEffect effect in _globalEffects)
            {
                effect.StartEffect();
            }
        }

        private void RestartGlobalEffect()
        {
            // The effects are cleared before they start, so re-entering a level does not run them
            // twice.
            ClearGlobalEffect();
            StartGlobalEffect();
        }

        public void AppendGlobalEffect(BaseGlobalEffect effect)
        {
            // Null is ignored. There is no duplicate check, so the same effect added twice starts
            // twice.
            if (effect == null)
                return;
            _globalEffects.Add(effect);
        }
    }
}
