/*
 * A Character with a long punch wind-up and a death that can end in an explosion hitting nearby
 * characters. AnimatePunching runs the base punch, then overrides frameRate for frames 0 and 1.
 * AnimateDeath replaces the base one: without verticalExplosion it plays row 4 then row 7; with
 * it, it flickers columns 0–2 of row 4 until frame 15, then plays columns 3–7.
 */
using UnityEngine;
public class Monster : Character {
  public bool horizontalExplosion;
  public bool verticalExplosion;

  protected override void AnimatePunching() {
    base.AnimatePunching();
    // Frame 0 waits 0.35 s, or 0.5 s above threat level 30; frame 1 waits 0.25 s.
    if (frame == 0) {
      frameRate = 0.35f;
      if (InfoCarrier.GetInstance().threatLevel > 30) {
        frameRate += 0.15f;
      }
    }
    if (frame == 1) {
      frameRate = 0.25f;
    }
  }

  protected override void AnimateDeath() {
    if (!verticalExplosion) {
      if (frame < 4) {
        frameRate = 0.033f;
      } else {
        frameRate = 0.045f;
      }
      frameRate = 0.0670f;
      if (frame < 8) {
        int n = 0 + Mathf.Clamp(frame, 0, 7);
        sprite.SetLowerLeftPixel(n * pixelsWidth, pixelsHeight * 4);
      } else {
        int n = 0 + Mathf.Clamp(frame - 8, 0, 1);
        sprite.SetLowerLeftPixel(n * pixelsWidth, pixelsHeight * 7);
      }
    } else {
      if (frame < 15) {
        frameRate = 0.033f;
      } else {
        frameRate = 0.0670f;
      }
      if (frame < 15) {
        int n = 0+frame % 3;
        sprite.SetLowerLeftPixel(n * pixelsWidth, pixelsHeight * 4);
      } else {
        int n = 3+ Mathf.Clamp(frame - 15, 0, 4);
        sprite.SetLowerLeftPixel(n * pixelsWidth, pixelsHeight * 4);
      }
    }
    // Frame 15 of the vertical explosion punches above and below the body.
    if (frame == 15 && verticalExplosion) {
      EffectsController.ExplodeGutsVertical(x, y);
      BattleField.Punch(this, DamageType.Punch, x, y + 0.6f, 0.3f, 0.7f, 0, 1);
      BattleField.Punch(this, DamageType.Punch, x, y - 0.6f,0.3f, 0.7f, 0, 1);
      EffectsController.EmitBlood(x, y - 0f, 0.15f, 0.2f, 60, 0f, 2.5f, 5.0f);
      Sound.GetInstance().PlaySoundEffectAt(soundHolder.explodeSounds, 0.5f, transform.position);
    }
    // Frame 6 of the horizontal explosion punches behind the body, opposite facingDirection.
    if (frame == 6 && horizontalExplosion) {
      Debug.Log("Horitiiooiosid " + facingDirection);
      EffectsController.ExplodeGutsHorizontal(-facingDirection, x, y);
      BattleField.Punch(this, DamageType.Punch, x-facingDirection*0.8f, y, 0.8f, 0.2f, -facingDirection * 2, 0);
      EffectsController.EmitBlood(x - facingDirection * 0.2f, y - 0f, 0.15f, 0.2f, 60, -facingDirection * 6.0f, 1.5f, 3.0f);
      Sound.GetInstance().PlaySoundEffectAt(soundHolder.explodeSounds, 0.5f, transform.position);
    }
  }
}
