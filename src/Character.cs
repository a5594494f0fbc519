/*
 * A beat-'em-up fighter that each frame reads button states from its CharacterAI, turns them into
 * velocity, moves through BattleField contact checks and picks a sprite-sheet cell for its current
 * ActionState. Update runs a fixed order: input, intended movement, contact-adjusted movement,
 * animation, hurt tint, then writing x and y to the transform. Frames advance on a timer whose
 * period frameRate is reset by ChangeFrame for each state, and some state changes (punch end, hurt
 * end, revive) happen inside ChangeFrame when a frame count is reached. Damage, Jostle and Death
 * reset frame and state directly.
 */
using UnityEngine;

public enum ActionState {Idle, Walking, Punching, Hurt, Dead, Fallen};
public enum DamageType {Punch};

public class Character : MonoBehaviour {
  public bool isHero;
  public float xSpeed = 10.0f;
  /// <summary>
  /// Overwritten in Start with 0.6 × xSpeed, so with the default xSpeed of 10 it stays 6.
  /// </summary>
  protected float ySpeed = 6.0f;
  public int health = 1;
  public float xRadius = 0.6f, yRadius = 0.3f;
  protected float t = 0.01f; //timeDelta
  /// <summary>
  /// x and y are the logical position written to the transform each frame; xI/yI is the walk or
  /// punch velocity and jostleXI/jostleYI a knockback velocity that decays in RunHurt, and
  /// RunMovement adds both.
  /// </summary>
  public float x, y, xI, yI, jostleXI, jostleYI;
  protected int pixelsWidth = 256;
  protected int pixelsHeight = 256;
  public int facingDirection=1;
	bool up, down, left, right, fire, special, buttonJump, highFive;
	/// <summary>
	/// Previous-frame copies used to detect a fresh press, as in fire &amp;&amp; !wasFire.
	/// </summary>
	bool wasUp, wasDown, wasLeft, wasRight, wasFire, wasSpecial, wasButtonJump, wasHighFive;
  /// <summary>
  /// Set by a fire press early in a punch; AnimatePunching then restarts the punch from frame 0 at
  /// frame 4 instead of ending it.
  /// </summary>
  bool followUpFire;
  /// <summary>
  /// Seconds during which Jostle still adds knockback but does not enter Hurt again; set to 0.25
  /// and counted down in RunHurt.
  /// </summary>
  protected float jostleInvulnerableDelay;
  public bool canJostle;
  protected CharacterAI ai;
  protected Sprite sprite;
  protected int frame;
  protected float frameCounter;
  /// <summary>
  /// Seconds per animation frame, not frames per second; each ChangeFrame sets it for the cell
  /// being shown.
  /// </summary>
  protected float frameRate = 0.0333f;
  public ActionState actionState;
  protected float deathCounter;
  protected int hurtFrame;
  protected float hurtCounter;
  public Texture[] hurtColors;
  /// <summary>
  /// Normal material texture kept so SetHurtFrame can undo the hurt tint.
  /// </summary>
  protected Texture mainTexture;
  public SoundHolder soundHolder;
  protected bool hasHitPunch;

  protected virtual void Awake() {
    mainTexture = renderer.material.mainTexture;
  }

  protected virtual void Start() {
    ySpeed = xSpeed * 0.6f;
    ai = GetComponent<CharacterAI>();
    sprite = GetComponent<Sprite>();
    // Every sheet offset below is a column times pixelsWidth and a row times pixelsHeight.
    pixelsWidth = (int)sprite.pixelDimensions.x;
    pixelsHeight = (int)sprite.pixelDimensions.y;
    x = transform.position.x;
    y = transform.position.y;
    BattleField.RegisterCharacter(this);
    // Sets the first sprite cell before any frame tick.
    ChangeFrame();
    if (isHero) {
      InfoCarrier.GetInstance().screenCount++;
    }
  }

  /// <summary>
  /// Starts the getting-up sequence: the negative frameCounter holds frame 0 an extra 0.25 s, and
  /// the collider stays off until FinishReviving at frame 10.
  /// </summary>
  public void StartFallen() {
    actionState = ActionState.Fallen;
    frame = 0;
    frameCounter = -0.25f;
    collider.enabled = false;
  }

  void Update() {
    // Order matters: movement is intended from this frame's input before RunMovement adjusts it,
    // and SetPosition comes last so the transform shows the final x and y.
    t = Time.deltaTime;
    GetInput();
    CalculateMovement();
    RunMovement();
    RunAnimations();
    RunHurt();
    SetPosition();
    // A dead hero waits 2 s, then shows the game-over title and fades to the title scene;
    // deathCounter stops growing past 2 so this runs once.
    if (isHero && health <= 0) {
      if (deathCounter <= 2.0f) {
        deathCounter += Time.deltaTime;
        if (deathCounter > 2.0f) {
          TitleController.ShowTitle(TitleName.GameOver);
          CircleFader.FadeToScene("TitleScreen", true, true, 0.5f, 3f);
        }
      }
    }
  }

  void SetPosition() {
    // z follows y so depth sorting follows vertical position.
    transform.position = new Vector3(x, y, y);
  }

  void GetInput() {
      if (Application.isEditor && Input.GetKeyDown(KeyCode.F3)) {
          InfoCarrier.GetInstance().gotMcGuffin = true;
      }
      // A dead character keeps its last button states.
      if (health <= 0) return;
      wasUp = up;
      wasDown = down;
      wasLeft = left;
      wasRight = right;
      wasSpecial = special;
      wasHighFive = highFive;
      wasFire = fire;
      special = false;
      ai.GetInput(ref up, ref down, ref left, ref right, ref fire, ref buttonJump, ref special, ref highFive);
      if (fire && !wasFire) {
        PressFire();
      }

      // A direction press opposite to facingDirection cancels a punch in progress (Stop only acts
      // while Punching) and restarts the frame count.
      if (left && !wasLeft && facingDirection > 0) {
        Stop();
        frame = 0;
      }
      if (right && !wasRight && facingDirection < 0) {
        Stop();
        frame = 0;
      }
      
      if (special && ! wasSpecial) {
        PressSpecial();
      }
  }

  /// <summary>
  /// Restarts the frame count and draws the pose at once, since ChangeFrame checks special before
  /// actionState.
  /// </summary>
  void PressSpecial() {
    frame = 0;
    ChangeFrame();
  }
  /// <summary>
  /// A press during frames 0–3 of a punch is buffered as a follow-up; otherwise a new punch starts
  /// from frame 0 with the timer reset and walking speed dropped.
  /// </summary>
  void PressFire() {
    if (actionState == ActionState.Punching && frame <= 3) {
      followUpFire = true;
    } else {

      frame = 0;
      actionState = ActionState.Punching;
      ChangeFrame();
      frameCounter = 0;
      xI = 0;
    }
  }

  /// <summary>
  /// While Idle or Walking, a held direction snaps speed to at least 30% of the maximum, then eases
  /// toward it at rate 16 per second; release stops at once. Example with xSpeed 10 and t 0.01:
  /// right starts at xI 3, then Lerp(3, 10, 0.16) gives 4.12.
  /// </summary>
  void CalculateMovement() {
    if (actionState == ActionState.Idle || actionState == ActionState.Walking) {
      if (left) {
        if (xI > -xSpeed * 0.3f) xI = -xSpeed * 0.3f;
        xI = Mathf.Lerp(xI, -xSpeed, t * 16);
      } else if (right) {
        if (xI < xSpeed * 0.3f) xI = xSpeed * 0.3f;
        xI = Mathf.Lerp(xI, xSpeed, t * 16);
      } else {
        xI = 0;
      }
      if (up) {
        if (yI < ySpeed * 0.3f) yI = ySpeed * 0.3f;
        yI = Mathf.Lerp(yI, ySpeed, t * 16);
      } else if (down) {
        if (yI > -ySpeed * 0.3f) yI = -ySpeed * 0.3f;
        yI = Mathf.Lerp(yI, -ySpeed, t * 16);
      } else {
        yI = 0;
      }
      // Facing follows horizontal velocity and is kept when xI is 0.
      if (xI < 0) {
        facingDirection = -1;
      } else if (xI > 0) {
        facingDirection = 1;
      }
    } else if (actionState == ActionState.Punching) {
      // The punch lunge decays by t·8 per frame and vertical motion is cancelled.
      xI *= 1 - t * 8;
      yI = 0;
    } else if (actionState == ActionState.Hurt) {
      // Hurt and Dead characters face against the knockback direction while their velocity decays.
      if (jostleXI > 0) {
        facingDirection = -1;
      } else if (jostleXI < 0) {
        facingDirection = 1;
      }
      xI *= 1 - t * 5;
      yI *= 1 - t * 5;
    } else if (actionState == ActionState.Dead) {
      if (jostleXI > 0) {
        facingDirection = -1;
      } else if (jostleXI < 0) {
        facingDirection = 1;
      }
      xI *= 1 - t * 5;
      yI *= 1 - t * 5;
    }
    // Negative x scale mirrors the sprite for left facing.
    transform.localScale = new Vector3(facingDirection, 1, 1);
  }

  /// <summary>
  /// Only switches between Idle and Walking; other states end through their animations or events.
  /// </summary>
  void CheckActionState() {
    if (actionState == ActionState.Idle) {
      if (left || right || up || down) {
        actionState = ActionState.Walking;
      }
    } else if (actionState == ActionState.Walking) {
      if (!left && !right && !up && !down) {
        actionState = ActionState.Idle;
      }
    }
  }

  void RunAnimations() {
    CheckActionState();
    frameCounter += t;
    // Subtracting frameRate keeps leftover time, but at most one frame advances per call.
    if (frameCounter >= frameRate) {
      frameCounter -= frameRate;
      frame++;
      ChangeFrame();
    }
  }

  /// <summary>
  /// Maps state and frame to a sheet cell: rows are idle 1, walk 2, punch 3, death 4, fallen 5 and
  /// 6. special overrides every state with a row-3 pose, column 7 with gotMcGuffin set, otherwise
  /// 6.
  /// </summary>
  void ChangeFrame() {
    if (special) {
      if (InfoCarrier.GetInstance().gotMcGuffin) {
        frameRate = 0.0670f;
        sprite.SetLowerLeftPixel(7 * pixelsWidth, pixelsHeight * 3);
      } else {
        frameRate = 0.0670f;
        sprite.SetLowerLeftPixel(6 * pixelsWidth, pixelsHeight * 3);
      }
    } else {
      int n = 0;
      switch (actionState) {
        case ActionState.Idle:
          n = frame % 4;
          frameRate = 0.067f;
          sprite.SetLowerLeftPixel(n * pixelsWidth, pixelsHeight * 1);
          break;
        case ActionState.Walking:
          frameRate = 0.0450f;
          n = frame % 7;
          sprite.SetLowerLeftPixel(n * pixelsWidth, pixelsHeight * 2);
          if (isHero) {
            // Hero footsteps on walk cells 2 and 6 of the seven.
            if (frame % 7 == 2 || frame % 7 == 6) {
              Sound.GetInstance().PlaySoundEffectAt(soundHolder.footStepsSounds, 0.3f, transform.position);
            }
          }
          break;
        case ActionState.Punching:
          AnimatePunching();
          break;
        case ActionState.Hurt:
          // Frames 0 and 1 show columns 5 and 6 of row 1; frame 2 returns to Idle and redraws from
          // frame 0.
          if (frame == 2) {
            actionState = ActionState.Idle;
            frame = 0;
            ChangeFrame();
          } else {
          frameRate = 0.0334f;
          n = 5 + Mathf.Clamp(frame, 0, 2);
          sprite.SetLowerLeftPixel(n * pixelsWidth, pixelsHeight * 1);
          }
          break;
        case ActionState.Dead:
          AnimateDeath();
          break;
        case ActionState.Fallen:
            AnimateFallen();
          break;
      }
    }
  }

  /// <summary>
  /// Frames 0–7 use row 5, later frames row 6 from column 0, holding column 4 from frame 12. At
  /// frame 10 FinishReviving is tried; with no health the state stays Fallen.
  /// </summary>
  protected virtual void AnimateFallen() {
    if (frame < 8) {
      frameRate = 0.0334f;
      int n = 0+Mathf.Clamp(frame, 0, 7);
      sprite.SetLowerLeftPixel(n * pixelsWidth, pixelsHeight * 5);
    } else {
      frameRate = 0.0334f;
      int n = 0+Mathf.Clamp(frame-8, 0, 4);
      sprite.SetLowerLeftPixel(n * pixelsWidth, pixelsHeight * 6);

    }
    if (frame == 10) {
      FinishReviving();
    }

  }
  /// <summary>
  /// Plays row 4 columns 0–5, then holds column 5 because the frame is clamped.
  /// </summary>
  protected virtual void AnimateDeath() {
    if (sprite != null) {
      frameRate = 0.0670f;
      int n = 0+Mathf.Clamp(frame, 0, 5);
      sprite.SetLowerLeftPixel(n * pixelsWidth, pixelsHeight * 4);
    }
  }

  protected virtual void FinishReviving() {
    // Only a living character regains its collider and returns to Idle.
    if (health > 0) {
      collider.enabled = true;
      actionState = ActionState.Idle;
    }
  }

  protected virtual void AnimatePunching() {
    // A buffered press loops the punch back to frame 0, so combos chain without leaving Punching.
    if (frame == 4 && followUpFire) {
      followUpFire = false;
      frame=0;
    }
    if (frame == 0) {
      hasHitPunch = false;
      Sound.GetInstance().PlaySoundEffectAt(soundHolder.attackSounds, 0.22f, transform.position);
    }
    // Frames 0–1 are a slower 0.08 s wind-up, later frames 0.0334 s.
    if (frame <= 1 ) {
      frameRate = (0.080f);
    } else {
      frameRate = (0.0334f);
    }
    int n = Mathf.Clamp(frame, 0, 5);
    sprite.SetLowerLeftPixel(n * pixelsWidth, pixelsHeight * 3);
    // Frames 2 and 3 each test a hit in front with knockback of three times xSpeed, centred 0.3
    // beyond xRadius (x + 0.9 facing right with the default radius); frame 2 also lunges at twice
    // xSpeed.
    if (frame == 2) {
      if (BattleField.Punch(this, DamageType.Punch, x + facingDirection * (xRadius+0.3f), y, 0.3f, 0.15f, facingDirection * xSpeed * 3f, 0)) {
        PunchEffects();
      }
      xI = facingDirection * xSpeed * 2f;
    }
    if (frame == 3) {
      frameRate = 0.080f;
      if (BattleField.Punch(this, DamageType.Punch, x + facingDirection * (xRadius+0.3f), y, 0.3f, 0.15f, facingDirection * xSpeed * 3f, 0)) {
        PunchEffects();
      }
    }
    if (frame > 4) {
      Stop();
    }
  }

  /// <summary>
  /// Feedback for a landed hit: a shake toward the facing side, a time stutter of 2/40, a red blob
  /// just past the fist and a hit sound.
  /// </summary>
  void PunchEffects() {
    ScreenShake.Shake((facingDirection > 0) ? ScreenShakeType.Right : ScreenShakeType.Left, 1f);
    TimeController.TimeStutter(2/40f);
    EffectsController.CreateRedBlob(x + facingDirection *(xRadius + 0.6f), y + 0.4f);
    Sound.GetInstance().PlaySoundEffectAt(soundHolder.punchHitSounds, 0.6f, transform.position);
    hasHitPunch = true;

    // For the hero at threat level 0 the sound pitch also drops.
    if (isHero && InfoCarrier.GetInstance().threatLevel == 0) {
      Sound.SetPitchSudden(0.5f, 2.5f);
    }
  }
  void Stop() {
    // Acts only on a living, punching character, so direction presses and the punch end can call
    // it freely.
    if (health <= 0 || actionState != ActionState.Punching) return;
    actionState = ActionState.Idle;
    ChangeFrame();
  }

  /// <summary>
  /// Adds 30% of the push to the knockback each call, but Hurt, the hero's defend sound and the
  /// strongest tint start only once the 0.25 s window has run out; the −0.084 frameCounter
  /// lengthens the first hurt frame.
  /// </summary>
  public virtual void Jostle(float xI, float yI) {
    if (health <= 0) return;
    jostleXI += xI * 0.3f;
    jostleYI += yI * 0.3f;
    if (jostleInvulnerableDelay <= 0) {
      actionState = ActionState.Hurt;
      frame = 0;
      frameCounter = -0.04f+-0.044f;

      ChangeFrame();
      jostleInvulnerableDelay = 0.25f;
      if (this.isHero) {
       Sound.GetInstance().PlaySoundEffectAt(soundHolder.defendSounds, 0.4f, transform.position);
      }
      SetHurtFrame(3);
    }
  }

  /// <summary>
  /// Ignored at 0 health. Otherwise replaces the knockback with the hit velocity, sets movement to
  /// a fifth of it and removes one health point; reaching 0 calls Death, and a non-hero's death
  /// raises the threat level.
  /// </summary>
  public void Damage(DamageType damageType, float xI, float yI) {
    if (health <= 0) {
      return;
    }
    Debug.Log("Damage:");
    jostleXI = xI;
    jostleYI = yI;
    this.xI = xI*0.2f;
    this.yI = yI*0.2f;
    EffectsController.EmitBlood(x, y, 0.1f, 0.4f, 24, xI*0.3f, 1f, 1.5f );
    health--;
    if (health <= 0) {
      Death();
      if (!isHero) {
        InfoCarrier.IncreaseThreat();
      }
    }
    SetHurtFrame(3);
  }

  /// <summary>
  /// Clears the tint at once instead of letting RunHurt step it down.
  /// </summary>
  public void SetNoHurt() {
    SetHurtFrame(0);
    renderer.material.mainTexture = mainTexture;
  }

  protected void Death() {
    // The death sound plays only on the first change into Dead, louder for the hero (0.82 vs 0.62)
    // with pitch between 0.8 and 1.1.
    if (actionState != ActionState.Dead)
    {
        if (soundHolder != null)
        {
            Sound.GetInstance().PlaySoundEffectAt(soundHolder.deathSounds, 0.32f + (isHero ? 0.5f : 0.3f), transform.position, 0.8f + (UnityEngine.Random.value * 0.3f));
        }
    }
    actionState = ActionState.Dead;
    frame = 0;
    frameCounter = -0.07f;
    ChangeFrame();
    // Collider off and unregistered from BattleField; non-hero bodies move to the Shadows layer.
    collider.enabled = false;
    BattleField.RemoveCharacter(this);
    if (!isHero) {
      gameObject.layer = LayerMask.NameToLayer("Shadows");
    }
    if (isHero) {
      Sound.SetPitchSudden(0.5f, 1000f);
      ColorController.GoGrey();
    }
  }

  protected void SetHurtFrame(int f) {
    // Level 0 restores the normal texture, 1 and 2 use hurtColors[0] and [1], 3 or more use
    // hurtColors[2]; the level is capped at hurtColors.Length.
    hurtFrame = Mathf.Min(f, hurtColors.Length);
    switch (hurtFrame) {
      case 0: renderer.material.mainTexture = mainTexture; break;
      case 1: renderer.material.mainTexture = hurtColors[0]; break;
      case 2: renderer.material.mainTexture = hurtColors[1]; break;
      default: renderer.material.mainTexture = hurtColors[2]; break;
    }
  }

  /// <summary>
  /// Knockback decays by t·8 per frame; the tint drops a level every 0.0334 s, so a level-3 flash
  /// fades in about 0.1 s.
  /// </summary>
  protected void RunHurt() {
    jostleXI *= 1 - t * 8;
    jostleYI *= 1 - t * 8;
    if (hurtFrame > 0) {
      hurtCounter += t;
      if (hurtCounter > 0.0334f) {
        hurtCounter -= 0.0334f;
        hurtFrame--;
        SetHurtFrame(hurtFrame);
      }
    }
    if (jostleInvulnerableDelay > 0) {
      jostleInvulnerableDelay -= Time.deltaTime;
    }
  }

  /// <summary>
  /// BattleField.Jostle may change this frame's step nx, ny by reference before it is applied; its
  /// third argument is true for dead or fallen characters. On contact, a canJostle character that
  /// is not punching is jostled and sent away along v at walking speed; others stop their AI and,
  /// if alive, get knockback away along v.
  /// </summary>
  void RunMovement() {
    float nx = xI * t + jostleXI*t;
    float ny = yI * t + jostleYI*t;
    if (canJostle) {
      Vector3 v = Vector3.zero;
      if (BattleField.Jostle(this, true, health <=0 || actionState == ActionState.Fallen, ref nx, ref ny, xI, yI, ref v)) {
        if (actionState != ActionState.Punching) {
          Jostle(-xI, -yI);
          xI = -v.normalized.x * xSpeed;
          yI = -v.normalized.y * ySpeed;
          if (InfoCarrier.GetInstance().threatLevel <= 0) {
            Sound.SetPitch(0.5f, 0.3f);
          }
        }
      }
    } else {
      Vector3 v = Vector3.zero;
      if (BattleField.Jostle(this, false, health <=0 || actionState == ActionState.Fallen, ref nx, ref ny, xI, yI, ref v)) {
        ai.Stop();
        if (health > 0) {
          jostleXI = -v.normalized.x * xSpeed;
          jostleYI = -v.normalized.y * xSpeed;
        }
      }
    }
    x += nx;
    y += ny;
  }

  /// <summary>
  /// Sets scale at once so the flip shows before the next CalculateMovement.
  /// </summary>
  public void SetFacingDirection(int _dir) {
    facingDirection = _dir;
    transform.localScale = new Vector3(facingDirection, 1, 1);
  }
}
