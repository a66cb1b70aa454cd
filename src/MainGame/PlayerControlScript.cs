/*
 * Drives a 2D player body from input actions: sideways movement by moving the transform, upward
 * jumps and wall jumps by impulses, and a timed dash without gravity that also shakes the main
 * camera. A one-unit raycast downward sets the ground state each frame and restores the dash
 * charge once it is spent. Each input event also adds a code to a list. Compare checks that list
 * against an eleven-entry secret sequence built in Start and logs when the whole sequence has been
 * entered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using DG.Tweening;

namespace MainGame
{
    public class PlayerControlScript : MonoBehaviour
    {
        /// <summary>
        /// Replaced in OnDisable, so the handlers that OnEnable subscribed are dropped with the old
        /// instance and are not doubled when the component is enabled again.
        /// </summary>
        private PlayerControls controls;
        private Rigidbody2D rb;
        private Vector2 moveInput;
        public float speed;
        public float jumpForce;
        public float wallJumpForce;
        public float dashTime;
        public int dashCount = 1;
        public bool isDashing;
        public float dashForce;
        public bool isGround;
        public bool isOnWall;
        public LayerMask groundLayerMask;
        /// <summary>
        /// Recent input codes: raw move vectors for directions, and (2,0) dash, (3,0) jump and
        /// (4,0) StartEntrer. Move values cannot reach 2, so these codes never clash with a
        /// direction.
        /// </summary>
        public List<Vector2> combinaisons;
        public List<Vector2> konamiCode;
        void Awake()
        {
            controls = new PlayerControls();
            rb = GetComponent<Rigidbody2D>();
        }
        void OnEnable()
        {
            controls.Player.Move.performed += ctx => moveInput = ctx.ReadValue<Vector2>();
            controls.Player.Move.canceled += ctx => moveInput = Vector2.zero;
            controls.Player.Jump.performed += ctx => JumpSituation();
            // Runs after the handler above on the same event, so the value that was just read is
            // the one recorded.
            controls.Player.Move.performed += ctx => combinaisons.Add(moveInput);
            controls.Player.Move.performed += ctx => Compare();
            controls.Player.B.performed += ctx => DashSituation();
            // Subscribed after JumpSituation, so the jump happens before the code is checked.
            controls.Player.Jump.performed += ctx => combinaisons.Add(new Vector2(3, 0));
            controls.Player.Jump.performed += ctx => Compare();
            controls.Player.StartEntrer.performed += ctx => combinaisons.Add(new Vector2(4, 0));
            controls.Player.StartEntrer.performed += ctx => Compare();
            controls.Enable();
        }
        void OnDisable()
        {
            controls.Disable();
            controls = new PlayerControls();
        }
        private void DashSituation()
        {
            // A dash is refused while one is running or once the charge is used up. The code is
            // recorded only for dashes that actually start.
            if (isDashing == true || dashCount == 0)
            {
                return;
            }
            combinaisons.Add(new Vector2(2, 0));
            Compare();
            StartCoroutine(Dash(dashTime));
            // The shake lasts as long as the dash, with strength 1 and with vibrato and randomness
            // both 0.
            GameObject.Find("Main Camera").transform.DOShakePosition(dashTime, 1, 0, 0, false, true, ShakeRandomnessMode.Harmonic);
        }
        private void JumpSituation()
        {
            // A grounded press always takes a normal jump, even against a wall. A wall jump
            // happens only while airborne.
            if (isGround == true || isGround == true && isOnWall == true)
            {
                Jump();
            }
            if (isGround == false && isOnWall == true)
            {
                WallJump();
            }
                
        }

        private void Jump()
        {
            // The impulse adds to the current velocity and does not replace it.
            rb.AddForce(new Vector2(0, jumpForce), ForceMode2D.Impulse);
        }

        private void WallJump()
        {
            // Always pushes toward negative x. Clearing isOnWall allows only one wall jump until a
            // new wall contact is entered.
            rb.AddForce(new Vector2(-wallJumpForce, 0), ForceMode2D.Impulse);
            isOnWall = false;
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.gameObject.CompareTag("Ground"))
            {
                // CheckGrounded reassigns isGround from its raycast on every Update, so this value
                // lasts only until the next frame.
                isGround = true;
            }
            // Wall contact is registered whether or not the player is grounded.
            if (collision.gameObject.CompareTag("Wall"))
            {
                isOnWall = true;
            }
        }
        private void OnCollisionExit2D(Collision2D collision)
        {
            if (collision.gameObject.CompareTag("Wall"))
            {
                isOnWall = false;
            }
        }
        void Start()
        {
            konamiCode.Add(new Vector2(0, 1));
            konamiCode.Add(new Vector2(0, 1));
            konamiCode.Add(new Vector2(0, -1));
            konamiCode.Add(new Vector2(0, -1));
            konamiCode.Add(new Vector2(-1, 0));
            konamiCode.Add(new Vector2(1, 0));
            konamiCode.Add(new Vector2(-1, 0));
            konamiCode.Add(new Vector2(1, 0));
            konamiCode.Add(new Vector2(2, 0));
            konamiCode.Add(new Vector2(3, 0));
            konamiCode.Add(new Vector2(4, 0));
        }
        void Update()
        {
            CheckGrounded();
            // While dashing, sideways translation stops, so only the dash impulse moves the body.
            if(isDashing == true)
            {
                return;
            }
            // Translate works in local space and bypasses the Rigidbody2D. At full input it moves
            // speed units per second.
            transform.Translate(new Vector3(moveInput.x, 0, 0) * speed * Time.deltaTime);
        }

        IEnumerator Dash(float t)
        {
            isDashing = true;
            // Direction and strength follow the current move input. With no input the impulse is
            // zero, but the dash still uses its charge and removes gravity.
            rb.AddForce(new Vector2(moveInput.x * dashForce, moveInput.y * dashForce), ForceMode2D.Impulse);
            rb.gravityScale = 0;
            dashCount--;
            yield return new WaitForSeconds(t);
            isDashing = false;
            // After the dash, velocity is zeroed and the gravity scale is set to 1, not to
            // whatever value it had before.
            rb.velocity = Vector2.zero;
            rb.gravityScale = 1;
        }

        private void CheckGrounded()
        {
            // The ray starts at the pivot, is one unit long and hits only layers in
            // groundLayerMask.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, 1, groundLayerMask);
            if (hit.collider != null)
            {
                isGround = true;
                Debug.DrawRay(transform.position, Vector2.down, Color.green);
                // The charge is refilled only from 0, so landing restores at most one charge.
                if (dashCount == 0)
                {
                    dashCount++;
                }
            }
            else
            {
                isGround = false;
                Debug.DrawRay(transform.position, Vector2.down, Color.red);
            }
        }
            private void OnDrawGizmos()
            {
                Gizmos.color = Color.blue;
                Gizmos.DrawLine(transform.position, (Vector2)transform.position + Vector2.down);
            }
            private bool Compare()
            {
                if (combinaisons.Count != 0 && combinaisons.Count > 11)
                {
                    combinaisons.Clear();
                }
                // Each entry must equal the code at the same index. A wrong entry clears the whole
                // list, itself included, so the next input starts a fresh attempt. For example,
                // up, up, left is cleared at the third entry.
                for (int i = 0; i < combinaisons.Count; i++)
                {
                    if (combinaisons[i] != konamiCode[i])
                    {
                        combinaisons.Clear();
                        return false;
                    }
                }
                // A correct prefix that is not yet complete is kept for later inputs.
                if (combinaisons.Count < konamiCode.Count)
                {
                    return false;
                }
                // Reached only when eleven entries match. Clearing the list lets the code be
                // entered again.
                if (combinaisons[10] == konamiCode[10])
                {
                    Debug.Log("Secret !");
                    combinaisons.Clear();
                    return true;
                }
                else
                {
                    combinaisons.Clear();
                    return false;
                }
            }
    }
}
