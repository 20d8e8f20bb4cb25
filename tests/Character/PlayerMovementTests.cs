/*
 * Drives the MagicSwordman through input on player 0 and checks its movement states, position and
 * body height. The scene has a floor from x -50 to 8 and a wall block whose right face is at x -3,
 * and the player stands at the origin. The input axes and buttons stay as last set until a test
 * changes them, so each step sets them to zero again before the next one. Expected distances come
 * from the walk speed of 6/s, a jump height of 3 and a dash of 18/s for 0.25 s.
 */
using BeldeRen;
using NUnit.Framework;
using ObmeRix.Setting;
using Rewired;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P5: the player character moves from input through its abilities, the physics controller
    /// and the floor collider.
    /// </summary>
    public class PlayerMovementTests : GameTest
    {
        private Player _input;
        private PlayerCharacter _player;

        [SetUp]
        public void BuildScene()
        {
            GameScene.StartGame(CharacterNames.MagicSwordman);
            GameScene.BuildUI(skillRow: true);
            GameScene.BuildFloor(-50f, 8f);
            GameScene.BuildBlock("Wall", -4f, -3f, 0f, 6f);
            _player = PlayerScene.BuildPlayer(CharacterNames.MagicSwordman, Vector3.zero);
            _input = ReInput.players.GetPlayer(0);
            // A few frames let the controller find the floor before the first check of IsGrounded.
            Engine.Frames(5);
        }

        [Test]
        public void Player_RunsJumpsLandsCrouchesAndDashes_FromInput()
        {
            Assert.IsTrue(_player.Controller.State.IsGrounded);
            Assert.AreEqual(MovementStates.Idle, _player.MovementState.CurrentState);

            // Run right at the walk speed (6/s).
            _input.SetAxis("MoveHorizontal", 1f);
            Engine.RunFor(0.5f);
            Assert.AreEqual(MovementStates.Walking, _player.MovementState.CurrentState);
            // 6/s for 0.5 s gives 3; the tolerance allows for speeding up and for frame steps.
            Assert.AreEqual(3f, _player.position.x, 0.25f);
            Assert.AreEqual(0f, _player.position.y, 0.001f);

            // Run left: the character turns.
            _input.SetAxis("MoveHorizontal", -1f);
            Engine.RunFor(0.2f);
            Assert.IsFalse(_player.IsFacingRight);
            _input.SetAxis("MoveHorizontal", 0f);
            Engine.Frames(2);
            Assert.AreEqual(MovementStates.Idle, _player.MovementState.CurrentState);
            // The resting x is stored so the jump and the crouch can be shown to cause no sideways
            // drift.
            float x = _player.position.x;

            // Jump: up to the jump height (3), then back down onto the floor.
            _input.PressButton("Jump");
            // At 0.3 s the character is still rising; by 0.55 s it is near the peak at 3, by 0.85
            // s it is falling, and by 1.35 s it is back on the floor.
            Engine.RunFor(0.3f);
            Assert.AreEqual(MovementStates.Jumping, _player.MovementState.CurrentState);
            Assert.IsFalse(_player.Controller.State.IsGrounded);
            Engine.RunFor(0.25f);
            Assert.AreEqual(3f, _player.position.y, 0.3f);
            Engine.RunFor(0.3f);
            Assert.AreEqual(MovementStates.Falling, _player.MovementState.CurrentState);
            Engine.RunFor(0.5f);
            Assert.IsTrue(_player.Controller.State.IsGrounded);
            Assert.AreEqual(MovementStates.Idle, _player.MovementState.CurrentState);
            Assert.AreEqual(0f, _player.position.y, 0.001f);
            Assert.AreEqual(x, _player.position.x, 0.001f);

            // Crouch: the body shrinks and the character stays put while held down (it still turns
            // to the input).
            _input.SetAxis("MoveVertical", -1f);
            _input.SetAxis("MoveHorizontal", 1f);
            Engine.RunFor(0.3f);
            Assert.AreEqual(MovementStates.Crouching, _player.MovementState.CurrentState);
            // Crouching halves the height from 2 to 1, because PlayerScene sets
            // ResizeColliderWhenCrouched.
            Assert.AreEqual(1f, _player.Controller.Height(), 0.001f);
            Assert.AreEqual(x, _player.position.x, 0.001f);
            Assert.IsTrue(_player.IsFacingRight);
            _input.SetAxis("MoveVertical", 0f);
            _input.SetAxis("MoveHorizontal", 0f);
            Engine.Frames(2);
            Assert.AreEqual(MovementStates.Idle, _player.MovementState.CurrentState);
            Assert.AreEqual(2f, _player.Controller.Height(), 0.001f);

            // Dash: the Dash skill on Cast1 is cast, and its clip's event pushes the character
            // 4.5 forward (FV Dash: 18/s for 0.25 s).
            GameApp.GetSelectedCharacter().Skill.SwapAssign(SkillNames.Dash, ActionNames.Cast1);
            SkillEntity dash = _player.Skill.Find(SkillNames.Dash);
            _input.PressButton("Cast1");
            Engine.Frames(2);
            Assert.IsTrue(dash.IsCooldown);
            // The event is called by hand with index 0, which is FVNames.Dash in the receiver's
            // list; no animation clip runs to fire it.
            _player.GetComponentInChildren<CharacterForceVelocityAnimationEvent>().CallMovementAnimationEvent(0);
            CharacterForceVelocity forceVelocity = _player.FindAbility<CharacterForceVelocity>();
            Assert.AreEqual(FVNames.Dash, forceVelocity.CurrentForceVelocityName);
            // 0.4 s is longer than the 0.25 s dash, so the force velocity has ended.
            Engine.RunFor(0.4f);
            Assert.IsFalse(forceVelocity.IsProcessing);
            // 18/s times 0.25 s gives the 4.5 distance.
            Assert.AreEqual(x + 4.5f, _player.position.x, 0.35f);
            Assert.AreEqual(0f, _player.position.y, 0.001f);
        }

        [Test]
        public void Player_StopsAtAWall_AndFallsOffTheLedge()
        {
            _input.SetAxis("MoveHorizontal", -1f);
            Engine.RunFor(1f);
            Assert.IsTrue(_player.Controller.State.IsCollidingLeft);
            // Wall face at -3 plus the body half width of 0.5 gives -2.5; at 6/s from 0 the wall
            // is reached in about 0.42 s.
            Assert.AreEqual(-2.5f, _player.position.x, 0.06f);
            Assert.AreEqual(MovementStates.Walking, _player.MovementState.CurrentState);

            // The floor ends at x 8: past it (body half width 0.5) the character falls.
            _input.SetAxis("MoveHorizontal", 1f);
            // From -2.5 to the ledge at 8.5 is 11, about 1.83 s at 6/s, which leaves about 0.37 s
            // of falling.
            Engine.RunFor(2.2f);
            Assert.AreEqual(MovementStates.Falling, _player.MovementState.CurrentState);
            Assert.Less(_player.position.y, -0.5f);
        }

        [Test]
        public void Player_JumpsOnceMoreInTheAir_ThenNotUntilLanded()
        {
            CharacterJump jump = _player.FindAbility<CharacterJump>();

            _input.PressButton("Jump");
            Engine.RunFor(0.3f);
            _input.PressButton("Jump");
            Engine.Frames(2);
            Assert.IsTrue(jump.IsDoubleJumping);
            // No jumps are left after the ground jump and the air jump; landing restores both, as
            // the end of the test shows.
            Assert.AreEqual(0, jump.NumberOfJumpsLeft);
            float speedAfterDoubleJump = _player.Controller.Speed.y;

            _input.PressButton("Jump");
            Engine.Frames(2);
            // The third press adds no lift, so gravity keeps lowering the upward speed.
            Assert.Less(_player.Controller.Speed.y, speedAfterDoubleJump);

            Engine.RunFor(2f);
            Assert.IsTrue(_player.Controller.State.IsGrounded);
            Assert.IsFalse(jump.IsDoubleJumping);
            Assert.AreEqual(2, jump.NumberOfJumpsLeft);
        }

        [Test]
        public void Player_IgnoresInput_WhileCharacterInputIsBlocked()
        {
            Singleton<GameSetting>.Instance.Input.BlockCharacterInput();
            _input.SetAxis("MoveHorizontal", 1f);
            _input.PressButton("Jump");
            Engine.RunFor(0.3f);
            // Neither the axis nor the jump has any effect while input is blocked.
            Assert.AreEqual(Vector3.zero, _player.position);
            Assert.AreEqual(MovementStates.Idle, _player.MovementState.CurrentState);

            Singleton<GameSetting>.Instance.Input.UnblockCharacterInput();
            // The axis is still held at 1, so once input is unblocked, 0.3 s at 6/s moves the
            // player about 1.8.
            Engine.RunFor(0.3f);
            Assert.Greater(_player.position.x, 1f);
        }
    }
}
