/*
 * Drives the player car in a lane-dodging game. UI button handlers set turning flags, FixedUpdate
 * turns them into sideways kinematic movement with a sprite tilt, and collision callbacks sort
 * hits into pickups, harmless hits and crashes. Each of three power-ups starts a timed coroutine
 * that sets a public static flag and an effect object, then restores the normal values when it
 * ends. A crash clears canGo, sets globalSpeed to 0, disables the spawners and, after an explosion
 * sequence, swaps the main canvas for the crash canvas. The static fields are shared state that
 * Start resets for each run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    // Связанные с игроком
    #region Player
    private Rigidbody2D _rb;
    /// <summary>
    /// Cached transform; Tilt and TiltBack write its rotation every physics step.
    /// </summary>
    private Transform _tr;
    /// <summary>
    /// Position snapshot taken by the collision handlers and Steering; AfterCrash reads it after
    /// its yields, so the explosions centre on the point where the crash was detected.
    /// </summary>
    private Vector2 _pos;

    /// <summary>
    /// winter is static, so it can be set without a reference to this object and stays set across
    /// scene loads; when true, releasing a turn button starts a short skid.
    /// </summary>
    [Header("Setup:")]
    public static bool winter;

    /// <summary>
    /// Sideways speed in units per second; NitroSpeed writes 8 and then 6 here, so the inspector
    /// value only lasts until the first nitro runs.
    /// </summary>
    [Range(0, 20)]
    public int steeringSpeed;
    public Sprite[] carSprites;

    /// <summary>
    /// Achievement reports are sent through this reference on collisions and pickups.
    /// </summary>
    public PlayServicesController _gpg;
    #endregion

    // Связанные с эффектами
    #region Effects
    [Space(5)]
    [Header("Effects:")]
    public GameObject[] puEffects;
    public GameObject particleDust;
    public GameObject explosionPrefab;
    public Sprite crashedSprite;
    #endregion

    // Связанные со звуком
    #region Audio
    [Space(5)]
    [Header("Audio:")]
    public AudioSource _audioSound;
    public AudioClip explosionSound;
    public AudioClip steerSound;
    public AudioClip moneySound;
    public AudioClip[] powerUpSounds;	
    #endregion

    // Связанные со счётом
    #region Score&Money
    [Space(5)]
    [Header("Objects & scripts:")]
    public GameObject moneyFloating;
    public GameObject scoreFloating;

    public MoneyController _moneyScript;
    public GameScore _scoreScript;
    #endregion

    // Камера хе-хе
    #region Camera
    [Space(5)]
    public GameObject _cam;
    #endregion

    #region Spawners
    [Space(5)]
    public GameObject spawnerA;
    public GameObject spawnerB;
    public GameObject spawner;
    #endregion

    #region Canvases
    [Space(5)]
    public GameObject mainCanvas;
    public GameObject crashCanvas;
    #endregion

    #region Bool
    /// <summary>
    /// Set by the button handlers; FixedUpdate straightens the car when both or neither are set.
    /// </summary>
    private bool turningLeft;
    private bool turningRight;    
    /// <summary>
    /// Cleared only by PlayerCrash and set only in Start; movement, button handlers and the
    /// power-ups all check it.
    /// </summary>
    private bool canGo;
    /// <summary>
    /// Each skid flag stays true for 0.1 s after a button release in winter, and FixedUpdate keeps
    /// turning while it is set.
    /// </summary>
    private bool skidL;
    private bool skidR;
    #endregion

    // Остальные переменные и множители
    #region OtherVars
    private Vector2 velocity;
    [Space(5)]
    [Header("Tilt Settings:")]
    public float smoothTilt = 10f;
    /// <summary>
    /// Both this and smoothTilt are used by Tilt: tiltAngle is the lean in degrees, and smoothTilt
    /// scales how fast the sprite eases toward it.
    /// </summary>
    public float tiltAngle = 10f;

    private SpriteRenderer _sprRend;

    private int carType;

    /// <summary>
    /// 1 when turning left and -1 when turning right; it gives the sign of the z rotation in Tilt.
    /// </summary>
    private int tiltDirection;

    /// <summary>
    /// True while AfterCrash runs, which is about 0.4 s; it blocks the car, police, rocket and
    /// bridge branches, but not Wood or the pickups.
    /// </summary>
    private bool crashOnce;
    /// <summary>
    /// Set by Steering and cleared on button release, so each press spawns a single dust burst
    /// rather than one per physics step.
    /// </summary>
    private bool oneParticle;

    private GameObject playerSprite;

    /// <summary>
    /// Shared speed multiplier: 1 normally, 2 during nitro and 0 after a crash.
    /// </summary>
    public static int globalSpeed;
    public static bool globalPowerUpOne;
    public static bool globalPowerUpTwo;
    public static bool globalPowerUpThree;
    #endregion

    // UnityEngine-Методы
    #region Methods

    private void Start()
    {
        // Looks the sprite up by object name, so a scene object called PlayerSprite must exist or
        // the next line throws.
        playerSprite = GameObject.Find("PlayerSprite");
        _sprRend = playerSprite.GetComponent<SpriteRenderer>();
        _rb = GetComponent<Rigidbody2D>();
        // A kinematic body is not pushed by physics; it moves only through the MovePosition calls
        // in TurnLeft and TurnRight.
        _rb.isKinematic = true;
        _tr = transform;
        // The nitro particle object stays active for the whole run with emission at 0, so
        // NitroSpeed only has to change the rate.
        puEffects[1].SetActive(true);
        pu2particle = puEffects[1].GetComponent<ParticleSystem>();
        var emission = pu2particle.emission;
        emission.rate = 0;
        puEffects[0].SetActive(false);
        canGo = true;
        oneParticle = false;
        crashOnce = false;
        // Static fields keep their values across scene reloads, so they are reset here for each
        // new run.
        globalSpeed = 1;
        globalPowerUpOne = false;
        globalPowerUpTwo = false;
        globalPowerUpThree = false;
        // Values 0 to 8 pick the matching entry in carSprites; any other value leaves the
        // renderer's current sprite.
        carType = PlayerPrefs.GetInt("Car Type", 0);

        if (carType == 0)
        {
            _sprRend.sprite = carSprites[0];
        }
        else if (carType == 1)
        {
            _sprRend.sprite = carSprites[1];
        }
        else if (carType == 2)
        {
            _sprRend.sprite = carSprites[2];
        }
        else if (carType == 3)
        {
            _sprRend.sprite = carSprites[3];
        }
        else if (carType == 4)
        {
            _sprRend.sprite = carSprites[4];
        }
        else if (carType == 5)
        {
            _sprRend.sprite = carSprites[5];
        }
        else if (carType == 6)
        {
            _sprRend.sprite = carSprites[6];
        }
        else if (carType == 7)
        {
            _sprRend.sprite = carSprites[7];
        }
        else if (carType == 8)
        {
            _sprRend.sprite = carSprites[8];
        }
    }

    private void FixedUpdate()
    {
        if (canGo == true)
        {
            // The four cases cover every combination of the two flags, so each physics step either
            // turns the car or straightens it.
            if (turningLeft == true && turningRight == false) // если нажата левая кнопка
            {
                TurnLeft();
            }

            if (turningRight == true && turningLeft == false) // если нажата правая кнопка 
            {
                TurnRight();
            }

            if (turningRight == true && turningLeft == true) // если нажаты обе кнопки	
            {
                TiltBack();
            }

            if (turningRight == false && turningLeft == false) // если ничего не нажато
            {
                TiltBack();
            }

            // At or past a lane edge the Turn methods refuse to move, and the car eases back
            // upright.
            if (_rb.position.x < -3.2 || _rb.position.x > 3.5)
            {
                TiltBack();
            }
        }

        // This runs outside the canGo check, but TurnLeft and TurnRight test canGo themselves, so
        // a skid does nothing after a crash. skidL wins if both skid flags are set.
        if (skidL == true)
        {
            TurnLeft();
        }
        else if (skidR == true)
        {
            TurnRight();
        }
    }

    private void TurnLeft()
    {
        if (canGo == true)
        {
            // The bound is checked before the move, so the car can end just past it: from x = -3.1
            // at speed 6 with a 0.02 s step it reaches -3.22.
            if (_rb.position.x > -3.2)
            {
                if (oneParticle == false)
                {
                    StartCoroutine(Steering());
                }

                // With steeringSpeed 6 and a 0.02 s physics step, each call moves the car 0.12
                // units.
                velocity = new Vector2(-1 * steeringSpeed, 0); // движение автомобиля
                _rb.MovePosition(_rb.position + velocity * Time.deltaTime);
                tiltDirection = 1;
                Tilt();
            }
        }
    }

    private void TurnRight()
    {
        if (canGo == true)
        {
            if (_rb.position.x < 3.5)
            {
                if (oneParticle == false)
                {
                    StartCoroutine(Steering());
                }

                velocity = new Vector2(1 * steeringSpeed, 0); // движение автомобиля
                _rb.MovePosition(_rb.position + velocity * Time.deltaTime);
                tiltDirection = -1;
                Tilt();
            }
        }
    }
    #endregion

    // Кнопки, которые привязываются к анимациям
    #region UIButtonHandlers
    
    public void controllerLeftDown()
    {
        if (canGo == true)
        {
            turningLeft = true;
        }
    }

    public void controllerLeftUp()
    {
        // Release also re-arms the dust burst by clearing oneParticle, and on winter maps it adds
        // a 0.1 s slide in the same direction.
        if (canGo == true)
        {
            turningLeft = false;
            oneParticle = false;

            if (winter == true)
            {
                StartCoroutine(LeftSkid());
            }
        }
    }

    public void controllerRightDown()
    {
        if (canGo == true)
        {
            turningRight = true;
        }
    }

    public void controllerRightUp()
    {
        if (canGo == true)
        {
            turningRight = false;
            oneParticle = false;

            if (winter == true)
            {
                StartCoroutine(RightSkid());
            }
        }
    }
    #endregion

    // Разворот машины относительно её текущего положения
    #region TiltCar
    private void Tilt() // наклон к - (тому направлению, которое выбрал игрок)
    {
        // Slerp with t = deltaTime * smoothTilt closes a fixed fraction of the remaining angle
        // each step: with 0.02 s and 10 that is 20%, so a 10 degree lean gets 2 degrees closer.
        var tilt = tiltDirection * tiltAngle;
        var targetRot = Quaternion.Euler(0, 0, tilt);
        _tr.rotation = Quaternion.Slerp(transform.rotation, targetRot, (Time.deltaTime * smoothTilt));
    }

    private void TiltBack() // выравнивание автомобиля - (горизонтально)
    {
        // Uses the same easing as Tilt, but toward zero rotation.
        var targetRot = Quaternion.Euler(0, 0, 0);
        _tr.rotation = Quaternion.Slerp(transform.rotation, targetRot, (Time.deltaTime * smoothTilt));
    }
    #endregion

    // Триггеры (столкновения с чем либо)
    #region Triggers

    private void OnCollisionEnter2D(Collision2D col) // столкновения 2D UI Полигонов
    {
        // Snapshot taken first, so every floating text spawned below appears at the car's position
        // at the moment of contact.
        _pos = _rb.position;

        if (col.gameObject.tag == "Money") // столкновение с монеткой
        {
            // Random.Range with ints excludes the upper bound, so the text rises by 0 or 1 unit.
            int plusSum = Random.Range(0, 2);
            Lean.LeanPool.Spawn(moneyFloating, new Vector3(_pos.x, _pos.y + plusSum, -8f),
                            Quaternion.Euler(0, 0, 0));

            Lean.LeanPool.Despawn(col.gameObject, 0);

            _audioSound.PlayOneShot(moneySound, 1f);
            _moneyScript.MoneyPlusOne();
        }

        // Pickups are not behind the crashOnce check, so they are still collected in the moments
        // after a crash.
        if (col.gameObject.tag == "PowerUp1") // столкновение с бонусом 1
        {
            _gpg.AchievmentSix();

            _audioSound.PlayOneShot(powerUpSounds[0], 1f);

            Lean.LeanPool.Despawn(col.gameObject, 0);

            // A new pickup restarts the timer, so an earlier shield cannot switch this one off.
            StopCoroutine("PowerUpOne");
            // Started by name, because StopCoroutine with a string only stops coroutines that were
            // started with a string.
            StartCoroutine("PowerUpOne");
        }

        if (col.gameObject.tag == "PowerUp2") // столкновение с бонусом 2
        {
            _gpg.Achievment11();

            _audioSound.PlayOneShot(powerUpSounds[1], 1f);

            Lean.LeanPool.Despawn(col.gameObject, 0);

            StopCoroutine("NitroSpeed");
            StartCoroutine("NitroSpeed");
        }

        if (col.gameObject.tag == "PowerUp3") // столкновение с бонусом 3
        {
            _gpg.Achievment12();

            _audioSound.PlayOneShot(powerUpSounds[2], 1f);

            Lean.LeanPool.Despawn(col.gameObject, 0);

            // After a crash the new magnet does nothing, so the one already on runs out.
            if (canGo == true) StopCoroutine("Magnette");
            StartCoroutine("Magnette");
        }

        // Wood always crashes the car, even while the shield is up or crashOnce is set.
        if (col.gameObject.tag == "Wood") // столкновение с преградой
        {
            PlayerCrash();
        }

        if (crashOnce == false)
        {
            // Without the shield, hitting a car reports an achievement and ends the run. With the
            // shield, the branch below awards points and only shakes the camera, and the other car
            // is left in place here.
            if (col.gameObject.tag == "Cars" && globalPowerUpOne == false) // столкновение с другой машиной
            {
                _gpg.AchievmentOne();
                PlayerCrash();
            }

            else if (col.gameObject.tag == "Cars" && globalPowerUpOne == true)
            {
                _scoreScript.PlusTen();
                int plusSum = Random.Range(0, 2);
                Lean.LeanPool.Spawn(scoreFloating, new Vector3(_pos.x, _pos.y + plusSum, -8f),
                                Quaternion.Euler(0, 0, 0));

                CrashAnother();
            }

            else if (col.gameObject.tag == "Rocket")
            {
                PlayerCrash();
            }

            else if (col.gameObject.tag == "Police" && globalPowerUpOne == false) // столкновение с полицией
            {
                _gpg.AchievmentFive();
                PlayerCrash();
            }

            else if (col.gameObject.tag == "Police" && globalPowerUpOne == true)
            {
                _scoreScript.PlusTen();
                int plusSum = Random.Range(0, 2);
                Lean.LeanPool.Spawn(scoreFloating, new Vector3(_pos.x, _pos.y + plusSum, -8f),
                                Quaternion.Euler(0, 0, 0));

                _gpg.AchievmentSeven();
                CrashAnother();

            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col) // столкновения 2D Триггеров
    {
        // The bridge is a trigger collider, so it arrives here rather than in OnCollisionEnter2D.
        _pos = _rb.position;

        if (crashOnce == false)
        {
            if (col.gameObject.tag == "Bridge") // столкновения с мостом
            {
                _gpg.AchievmentFour();
                PlayerCrash();
            }
        }
    }

    #endregion

    // Финальные Корутины и методы
    #region FinalPart
    private void PlayerCrash()
    {
        // Clearing canGo first stops the steering and the button handlers in the same frame.
        canGo = false;
        globalSpeed = 0;
        _scoreScript.StopScore();
        _audioSound.PlayOneShot(explosionSound, 1f);
        _sprRend.sprite = crashedSprite;
        puEffects[0].SetActive(false);
        puEffects[1].SetActive(false);
        spawnerA.SetActive(false);
        spawnerB.SetActive(false);
        spawner.SetActive(false);

        // The two coroutines run side by side: the explosions finish after about 0.4 s and the
        // crash canvas appears at 0.8 s.
        StartCoroutine(AfterCrash());
        StartCoroutine(EnableCrashUI());
    }

    private void CrashAnother()
    {
        // SendMessage needs a component on the camera object with a Shake method; the default
        // options log an error if there is none.
        _cam.SendMessage("Shake");
        _audioSound.PlayOneShot(explosionSound, 1f);
    }

    IEnumerator Steering() // партиклы поворачивания
    {
        // Set before anything else, so further FixedUpdate calls in the same press do not start
        // more bursts.
        oneParticle = true;
        _audioSound.PlayOneShot(steerSound, 0.3f);

        _pos = _rb.position;

        GameObject go1 = Lean.LeanPool.Spawn(particleDust, new Vector3(_pos.x - 0.3f, _pos.y - 0.7f, -6f),
                                        Quaternion.Euler(0, 0, 0));

        GameObject go2 = Lean.LeanPool.Spawn(particleDust, new Vector3(_pos.x + 0.2f, _pos.y - 0.7f, -6f),
                                        Quaternion.Euler(0, 0, 0));

        // The dust is parented to the car so it travels with it.
        go1.transform.parent = transform;
        go2.transform.parent = transform;

        yield return new WaitForSeconds(0.2f);
    }

    IEnumerator AfterCrash() // партиклы после разбивания
    {
        // Raised for the whole explosion sequence and lowered at its end, so a later hit can
        // trigger the crash branches again.
        crashOnce = true;

        _cam.SendMessage("Shake");

        yield return new WaitForSeconds(0.1f);

        Lean.LeanPool.Spawn(explosionPrefab, new Vector3(_pos.x, _pos.y + 1f, -6f),
                        Quaternion.Euler(0, 0, 0));

        yield return new WaitForSeconds(0.1f);

        Lean.LeanPool.Spawn(explosionPrefab, new Vector3(_pos.x - 0.5f, _pos.y + 0.5f, -6f),
                        Quaternion.Euler(0, 0, 0));

        yield return new WaitForSeconds(0.1f);

        Lean.LeanPool.Spawn(explosionPrefab, new Vector3(_pos.x + 0.2f, _pos.y + 1.5f, -6f),
                        Quaternion.Euler(0, 0, 0));

        yield return new WaitForSeconds(0.1f);

        Lean.LeanPool.Spawn(explosionPrefab, new Vector3(_pos.x - 0.3f, _pos.y - 0.5f, -6f),
                        Quaternion.Euler(0, 0, 0));
    
        crashOnce = false;
    }

    IEnumerator EnableCrashUI()
    {
        yield return new WaitForSeconds(0.8f);
        mainCanvas.SetActive(false);
        crashCanvas.SetActive(true);
    }

    #endregion

    // POWERUPS
    #region Powerups
    IEnumerator PowerUpOne() // Улучшенный радар одна штука
    {
        // The shield lasts 12 s in total: 10 s of the normal animation, then 2 s of the off
        // animation during which it still protects.
        globalPowerUpOne = true;
        puEffects[0].SetActive(true);
        pu1animator = puEffects[0].GetComponent<Animator>();
        pu1animator.Play(Animator.StringToHash("pueffect"));

        yield return new WaitForSeconds(10f);
        pu1animator.Play(Animator.StringToHash("pueffect_off"));
        yield return new WaitForSeconds(2f);

        puEffects[0].SetActive(false);
        // Steering also sets oneParticle, so after this the next turn makes no dust until a button
        // is released.
        StartCoroutine(Steering());
        globalPowerUpOne = false;
    }

    IEnumerator LeftSkid() // Скольжение влево
    {
        skidL = true;
        yield return new WaitForSeconds(0.1f);
        skidL = false;
    }

    IEnumerator RightSkid() // Скольжение вправо
    {
        skidR = true;
        yield return new WaitForSeconds(0.1f);
        skidR = false;
    }

    ParticleSystem pu2particle;

    IEnumerator NitroSpeed() // Ускорение
    {
        globalPowerUpTwo = true;
        // EmissionModule is a struct, but its setters write straight through to the particle
        // system, so changing this copy changes the emission.
        var emission = pu2particle.emission;

        // If the car has already crashed, the flag is still set for the full 8 s but no boost is
        // applied.
        if (canGo == true)
        {
            emission.rate = 32;
            globalSpeed = 2;
            steeringSpeed = 8;
        }

        else
        {
            globalSpeed = 0;
        }

        // Full boost lasts 6 s, then 2 s at a lower particle rate before the normal values come
        // back.
        yield return new WaitForSeconds(6f);
        emission.rate = 8;
        yield return new WaitForSeconds(2f);
        globalPowerUpTwo = false;        

        if (canGo == true)
        {
            emission.rate = 0;
            globalSpeed = 1;
            steeringSpeed = 6;
            StartCoroutine(Steering());
        }

        else
        {
            // If a crash happened during nitro, the effect object is switched off and the speed
            // stays at 0.
            puEffects[1].SetActive(false);
            globalSpeed = 0;
        }
    }

    Animator pu1animator;

    IEnumerator Magnette() // Магнит
    {
        // Nothing happens after a crash; otherwise the magnet flag and effect stay on for 12 s.
        if (canGo == true)
        {
            globalPowerUpThree = true;
            puEffects[2].SetActive(true);
            yield return new WaitForSeconds(12f);
            puEffects[2].SetActive(false);
            globalPowerUpThree = false;
        }
    }
    #endregion
}
