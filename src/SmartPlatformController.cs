/*
 * Runs the player from its root object. Start restores the checkpoint position and the body form
 * kept in GameManager; each Update then reads keys and ETCInput buttons, moves and turns the root,
 * switches the animator between Idle and Walking, jumps when grounded and throws an axe while
 * saved axes remain. isUpdate and isDead stop Update entirely, while isMove stops only the input
 * part. Danger shrinks a big body or falls through to Kill, which spends a saved life and then
 * either reloads the scene or shows the game-over panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CreativeSpore.SmartColliders
{
    /// <summary>
    /// The player: walks, jumps and throws axes from keyboard or touch input, takes pickups, gets
    /// hurt, dies and restarts. It sits on the player's root object; its children are the small
    /// body ("Player_Small"), the big body ("Player_Big") and the trigger box.
    /// </summary>
    public class SmartPlatformController : MonoBehaviour
    {
        public enum eState
        {
            Idle,
            Walking
        }

        public float WalkingSpeed = 3f;
        public float JumpSpeed = 12f;
        //斧头预制体
        public GameObject bullet;
        //无敌星效果
        public GameObject smallStarEffect;
        public GameObject bigStarEffect;

        [HideInInspector]
        public Transform CheckPoint;
        [HideInInspector]
        public bool isStealth;
        [HideInInspector]
        public bool isInvincible;
        [HideInInspector]
        public bool isShoot;
        [HideInInspector]
        public bool isMove = true;
        //为true时控制器停止更新
        [HideInInspector]
        public bool isUpdate;
        [HideInInspector]
        public bool m_jumpReleased = true;
        [HideInInspector]
        public Animator m_animator;
        //输入的水平速度比例 0~1
        [HideInInspector]
        public float horizontalCoefficient;

        private SmartPlatformCollider m_smartCollider;
        private Rigidbody2D m_rigidbody2d;
        private eState m_state = eState.Idle;
        private bool isDead;

        public bool IsGrounded
        {
            // True when any bottom skin ray of the collider reports contact.
            get { return m_smartCollider.SkinBottomRayContacts.Contains(true); }
        }

        void Awake()
        {
            m_smartCollider = GetComponent<SmartPlatformCollider>();
            m_rigidbody2d = GetComponent<Rigidbody2D>();
        }

        void Start()
        {
            if (GameManager.Instance.isGoCheckPoint)
            {
                transform.position = GameManager.Instance.CheckTransform;
                foreach (GameObject point in GameObject.FindGameObjectsWithTag(Tags.CheckPoint))
                {
                    if (point.transform.position == GameManager.Instance.CheckTransform)
                    {
                        CheckPoint = point.transform;
                        point.GetComponent<CheckPoint>().SetCameraRect();
                    }
                }
            }
            //上一关记录的形态: 1 小, 2 大, 3 大且有斧头
            int mamioState = GameManager.Instance.mamioState;
            foreach (Transform child in transform)
            {
                if (child.gameObject.tag == Tags.Player_Small)
                {
                    // Form 1 shows only the small body; forms 2 and 3 show the big one.
                    child.gameObject.SetActive(mamioState == 1);
                }
                else if (child.gameObject.tag == Tags.Player_Big)
                {
                    child.gameObject.SetActive(mamioState != 1);
                }
            }
            // Only form 3 can throw axes.
            isShoot = mamioState == 3;
        }

        void Update()
        {
            if (isUpdate || isDead)
            {
                return;
            }
            // Cleared before the isMove check, so a player held still reports 0.
            horizontalCoefficient = 0;
            if (!isMove)
            {
                return;
            }
            // Right adds 1 and left takes 1 away, so holding both gives 0: no move and the Idle
            // state.
            float direction = 0;
            if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) || ETCInput.GetButton("Right"))
            {
                direction += 1;
            }
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) || ETCInput.GetButton("Left"))
            {
                direction -= 1;
            }
            horizontalCoefficient = Mathf.Abs(direction);
            if (direction != 0)
            {
                // Keeps the size of the x scale but gives it the sign of the direction; the axe
                // throw reads that sign to choose its way.
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * direction, transform.localScale.y, transform.localScale.z);
                // Moves WalkingSpeed units per second, e.g. 3 × 0.02 s = 0.06 units in one 50 fps
                // frame.
                transform.Translate(Vector3.right * direction * WalkingSpeed * Time.deltaTime);
            }
            eState nextState = direction != 0 ? eState.Walking : eState.Idle;
            // The animator trigger fires only on a change, not every frame.
            if (nextState != m_state)
            {
                SetNextState(nextState);
            }

            //跳跃: 松开后才能再跳
            if (!Input.GetKey(KeyCode.Space) && !ETCInput.GetButton("Jump"))
            {
                m_jumpReleased = true;
            }
            else if (m_jumpReleased && IsGrounded)
            {
                m_jumpReleased = false;
                // Only the vertical speed is replaced, with JumpSpeed; the horizontal velocity is
                // kept.
                m_rigidbody2d.velocity = new Vector2(m_rigidbody2d.velocity.x, JumpSpeed);
            }

            //扔斧头
            if (isShoot && (Input.GetKeyDown(KeyCode.F) || ETCInput.GetButtonDown("NewShoot")) && PlayerPrefs.GetInt("NowBulletNum", 0) > 0)
            {
                // GetKeyDown gives one axe per press; the saved count drops by one before the
                // clone is made, e.g. 3 axes become 2.
                PlayerPrefs.SetInt("NowBulletNum", PlayerPrefs.GetInt("NowBulletNum", 0) - 1);
                GameObject axe = Instantiate(bullet, transform.position, Quaternion.identity);
                // The sign of the x scale: 1 after walking right, -1 after walking left.
                axe.GetComponent<Bullet>().moveDirection = Mathf.Sign(transform.localScale.x);
            }
        }

        public void SetNextState(eState state)
        {
            m_state = state;
            // The trigger's name is the state's name, "Idle" or "Walking".
            m_animator.SetTrigger(state.ToString());
        }

        void OnTriggerEnter2D(Collider2D coll)
        {
            if (coll.gameObject.tag == Tags.Coins)
            {
                CoinsManager.instance.AddOneCoins();
                // Each coin touched adds one to this run's count and is removed, so it cannot be
                // counted twice.
                Destroy(coll.gameObject);
            }
            else if (coll.gameObject.tag == Tags.InvincibleStar)
            {
                // isInvincible makes Danger return at once.
                isInvincible = true;
                gameObject.AddComponent<Invincible>();
                Destroy(coll.gameObject);
            }
        }

        /// <summary>
        /// Hurts the player: the big body shrinks and loses its axes, the small one dies.
        /// </summary>
        public void Danger()
        {
            if (isInvincible || isStealth)
            {
                return;
            }
            foreach (Transform child in transform)
            {
                // An active big body absorbs the hit: it shrinks through SmallDown, loses throwing
                // and its saved axes, and isStealth is set, so Danger ignores further hits
                // meanwhile.
                if (child.gameObject.activeSelf && child.gameObject.tag == Tags.Player_Big)
                {
                    gameObject.AddComponent<SmallDown>();
                    isShoot = false;
                    BulletManager.instance.SetBulletZero();
                    isStealth = true;
                    gameObject.AddComponent<Stealth>();
                    return;
                }
            }
            Kill();
        }

        /// <summary>
        /// Takes one life: with lives left the level restarts, with none the game-over panel shows.
        /// </summary>
        public void Kill()
        {
            // A second call after death does nothing, so one death spends one life.
            if (isDead)
            {
                return;
            }
            isDead = true;
            isMove = false;
            m_rigidbody2d.velocity = Vector2.zero;
            int lifeNum = PlayerPrefs.GetInt("ReviveMushroom", 0) - 1;
            PlayerPrefs.SetInt("ReviveMushroom", lifeNum);
            // With 2 lives saved, death leaves 1 and the level reloads; with 1, it leaves 0 and
            // the game-over panel opens.
            if (lifeNum > 0)
            {
                StartCoroutine(RestartGame(1f));
            }
            else
            {
                GameUImanager.instance.setGameOverPanelActiveTrue();
            }
        }

        public IEnumerator RestartGame(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            // Reloads the active scene by name after waitTime seconds; Start then reapplies the
            // checkpoint and the form from GameManager.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
