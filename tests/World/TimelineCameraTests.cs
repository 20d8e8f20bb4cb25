/*
 * Each test starts a game with the UI, the camera rig, a floor and a player that the player camera
 * follows, plus an object holding a SignalReceiver. The first test adds the cinematic bars and the
 * boundary, zoom and shake signals as children of that object. It registers each signal's method
 * as the reaction to its own SignalAsset and fires the reactions in order, with no timeline
 * playing. The second test builds a stage holding a boss spawner and a two-second intro timeline.
 * A TimelineEventSender starts the intro, and the test checks the director's track bindings during
 * playback and the boss spawn after the intro ends.
 */
using BeldeRen;
using NUnit.Framework;
using ObmeRix.UserInterface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P23: a cutscene's signals drive the camera (its boundary, a zoom on a target, a shake) and
    /// the cinematic bars.
    /// </summary>
    public class TimelineCameraTests : GameTest
    {
        /// <summary>
        /// Rebuilt for every test by the SetUp method, together with the other three fields, so no
        /// state carries over between tests.
        /// </summary>
        private CameraManager _camera;
        private UIManager _ui;
        private PlayerCharacter _player;
        /// <summary>
        /// Holds every marker's reaction. The first test calls these reactions through Emit instead
        /// of letting a director reach a signal track.
        /// </summary>
        private SignalReceiver _receiver;

        [SetUp]
        public void BuildScene()
        {
            GameScene.StartGame();
            _ui = WorldScene.BuildUI();
            _camera = WorldScene.BuildCameraRig();
            GameScene.BuildFloor(-5f, 30f);
            _player = WorldScene.BuildPlayer(Vector3.zero);
            _camera.Controller.VirtualPlayerCharacterCamera.Follow = _player.transform;
            _receiver = new GameObject("Cutscene").AddComponent<SignalReceiver>();
            // Lets the new objects run their first frames before a test changes the camera or adds
            // signals.
            Engine.RunFor(0.2f);
        }

        /// <summary> A signal component of the cutscene, on its own child of the cutscene object. </summary>
        private T AddSignal<T>() where T : TimelineSignal
        {
            return GameScene.Child(_receiver.gameObject, typeof(T).Name).AddComponent<T>();
        }

        /// <summary>
        /// A marker of the cutscene's signal track: the receiver's reaction to its signal, wired
        /// as the editor wires it, is run when the playhead reaches it.
        /// </summary>
        private SignalAsset Marker(UnityAction reaction)
        {
            SignalAsset signal = ScriptableObject.CreateInstance<SignalAsset>();
            UnityEvent unityEvent = new UnityEvent();
            unityEvent.AddListener(reaction);
            // The UnityEvent is stored under this asset, and Emit later finds it with the same
            // asset as the key.
            _receiver.AddReaction(signal, unityEvent);
            return signal;
        }

        private void Emit(SignalAsset signal)
        {
            // Runs what the receiver would run when the playhead crosses the marker.
            _receiver.GetReaction(signal).Invoke();
        }

        private static Collider2D Shape(string name, float x, float width)
        {
            BoxCollider2D shape = new GameObject(name).AddComponent<BoxCollider2D>();
            shape.transform.position = new Vector3(x, 0f, 0f);
            shape.isTrigger = true;
            // The height of 20 covers the view vertically, so only x and width set the bounds. The
            // stage shape spans -30 to 30, and the cutscene shape, centred at 12 with width 20,
            // spans 2 to 22.
            shape.size = new Vector2(width, 20f);
            return shape;
        }

        [Test]
        public void CutsceneSignalsMoveTheBoundaryZoomOnTheTargetShakeTheCameraAndShowTheBars()
        {
            Collider2D stageShape = Shape("Stage Bounding Shape", 0f, 60f);
            _camera.SetStageBoundingShape2D(stageShape);

            CameraBoundarySignal boundary = AddSignal<CameraBoundarySignal>();
            boundary.CustomBoundingShape2D = Shape("Cutscene Bounding Shape", 12f, 20f);
            CameraZoomSignal zoom = AddSignal<CameraZoomSignal>();
            zoom.Target = new GameObject("Altar").transform;
            zoom.Target.position = new Vector3(12f, 2f, 0f);
            zoom.ZoomInSize = 3f;
            CinematicBarController bars = AddSignal<CinematicBarController>();
            GameObject shakeObject = new GameObject("CameraShakeSignal");
            // The object is built inactive so its Impulse child already exists when activation
            // wakes CameraShakeSignal.
            shakeObject.SetActive(false);
            shakeObject.transform.SetParent(_receiver.transform, false);
            GameScene.Child(shakeObject, "Impulse").AddComponent<TSCinemachineImpulseSource>();
            CameraShakeSignal shake = shakeObject.AddComponent<CameraShakeSignal>();
            shakeObject.SetActive(true);

            SignalAsset start = Marker(bars.ShowCinematic);
            SignalAsset confine = Marker(boundary.SetCustomBoundingShape2D);
            SignalAsset zoomIn = Marker(zoom.CameraZoomIn);
            // A lambda is needed because the reaction is parameterless, while CallCameraShake
            // takes an index; 0 selects the first shake.
            SignalAsset quake = Marker(() => shake.CallCameraShake(0));
            SignalAsset zoomBack = Marker(zoom.CameraZoomDefault);
            SignalAsset release = Marker(boundary.ResetBoundingShape2D);
            SignalAsset end = Marker(bars.HideCinematic);

            Emit(start);
            Emit(confine);
            Emit(zoomIn);
            // Three seconds leave time for the bars, the confiner swap and the camera blend to
            // finish before the checks.
            Engine.RunFor(3f);

            Assert.AreEqual(120f, _ui.CinematicBar.TopBar.sizeDelta.y, 0.01f);
            Assert.AreSame(boundary.CustomBoundingShape2D, _camera.Controller.ConfinerPlayerCamera.m_BoundingShape2D);
            Camera view = _camera.Controller.MainCamera;
            Assert.AreSame(_camera.Controller.VirtualEventCamera, _camera.GetCinemachineBrain().ActiveVirtualCamera);
            Assert.AreEqual(3f, view.orthographicSize, 0.01f);
            // The view sits on the zoom target's x of 12, which lies inside the cutscene bounds of
            // 2 to 22.
            Assert.AreEqual(12f, view.transform.position.x, 0.01f);

            Emit(zoomBack);
            Emit(release);
            Emit(end);
            Engine.RunFor(3f);

            Assert.AreEqual(0f, _ui.CinematicBar.TopBar.sizeDelta.y, 0.01f);
            Assert.AreSame(stageShape, _camera.Controller.ConfinerPlayerCamera.m_BoundingShape2D);
            Assert.AreSame(_camera.Controller.VirtualPlayerCharacterCamera, _camera.GetCinemachineBrain().ActiveVirtualCamera);
            // Returning to the player camera restores its size of 6 after the zoom to 3.
            Assert.AreEqual(6f, view.orthographicSize, 0.01f);

            // The player camera feels the shake.
            Vector3 still = view.transform.position;
            // The shake is checked last, after control is back on the player camera, so only the
            // impulse can move the view from the recorded position.
            Emit(quake);
            Engine.Frames(3);
            Assert.AreNotEqual(still, view.transform.position);
        }

        [Test]
        public void PlayingTheBossIntroBindsThePlayerAndCameraAndItsEndStartsTheBoss()
        {
            GameObject stage = new GameObject("Stage");
            // The stage stays inactive while it is assembled, so all its components wake together
            // at SetActive(true), as a spawned prefab would.
            stage.SetActive(false);
            BossCharacterSpawner spawner = WorldScene.AddBoss(stage, CharacterNames.Longmore, 6f);
            spawner.SpawnTriggerTimelineName = TimeLineNames.MeetLongmore;

            // The stage's cutscenes: the intro's director plays a two-second timeline with the
            // player's animation track and the Cinemachine track.
            GameObject group = GameScene.Child(stage, "Timelines");
            group.AddComponent<TimelineGroup>();
            TimelineAsset intro = ScriptableObject.CreateInstance<TimelineAsset>();
            intro.durationMode = TimelineAsset.DurationMode.FixedLength;
            intro.fixedDuration = 2.0;
            TrackAsset playerTrack = intro.CreateTrack<AnimationTrack>("Animation Track Player");
            TrackAsset cameraTrack = intro.CreateTrack<AnimationTrack>("Cinemachine Track");
            GameObject cutscene = GameScene.Child(group, "MeetLongmore");
            PlayableDirector director = cutscene.AddComponent<PlayableDirector>();
            // Only the sender may start the intro.
            director.playOnAwake = false;
            director.playableAsset = intro;
            TimelineObject timeline = cutscene.AddComponent<TimelineObject>();
            timeline.Name = TimeLineNames.MeetLongmore;
            timeline.AutoGetComponents();
            TimelineEventSender sender = GameScene.Child(stage, "Intro Trigger").AddComponent<TimelineEventSender>();
            sender.TimelineName = TimeLineNames.MeetLongmore;
            stage.SetActive(true);
            Engine.Frames(2);

            sender.Send();
            Engine.RunFor(1f);

            Assert.AreEqual(PlayState.Playing, director.state);
            Assert.AreSame(_player.Animator, director.GetGenericBinding(playerTrack));
            Assert.AreSame(_camera.GetCinemachineBrain(), director.GetGenericBinding(cameraTrack));
            // At one second into the two-second intro, the boss has not spawned yet.
            Assert.IsNull(spawner.SpawnedCharacter);

            // This brings the total to 2.5 seconds, past the intro's end at 2 seconds, when the
            // spawner starts the boss.
            Engine.RunFor(1.5f);

            Assert.AreSame(spawner.BossCharacter, spawner.SpawnedCharacter);
            Assert.IsTrue(spawner.BossCharacter.IsAlive);
        }
    }
}
