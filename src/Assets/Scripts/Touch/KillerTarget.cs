/*
 * Wraps a target object created through TargetController from spawner data named KillerTarget, and
 * marks it Locked. The constructor finds the Img sprite and its animator plus the Position and
 * State text meshes, hides the image and clears both texts. Callers then place the target with
 * Move or Set, which play the Move or Set clip, toggle the image with Show and Hide, and write
 * debug text with Debug.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Touch
{
  /// <summary>
  /// Киллер цель
  /// </summary>
  public class KillerTarget
  {
    private TargetMono _killerTarget;
    private tk2dSprite _img;
    private tk2dSpriteAnimator _anim;

    //Debuging
    private tk2dTextMesh _position;
    private tk2dTextMesh _state;

    public KillerTarget()
    {
      // Must run before Debuging, which reads children of the target created here.
      CreateMovePoint();
      Debuging();
    }

    private void CreateMovePoint()
    {
      _killerTarget = TargetController.CreateTarget(new Workshop.LevelManagement.TargetSpawnerData()
      {
        Name = "KillerTarget",
        Path = "KillerTarget"
      });
      _killerTarget.Locked = true;
      _img = _killerTarget.gameObject.GetChildByName("Img").GetComponent<tk2dSprite>();
      // The image starts hidden, and only Show makes it visible.
      _img.gameObject.SetActive(false);
      _anim = _img.gameObject.GetComponent<tk2dSpriteAnimator>();
    }

    private void Debuging()
    {
      _position = _killerTarget.gameObject.GetChildByName("Position").GetComponent<tk2dTextMesh>();
      _state = _killerTarget.gameObject.GetChildByName("State").GetComponent<tk2dTextMesh>();
      _position.text = string.Empty;
      _state.text = string.Empty;
    }

    public void Debug(string pos = "", string state = "")
    {
      // Null or empty arguments keep the current text, so one field can be updated alone, and this
      // method cannot clear a text.
      if (!string.IsNullOrEmpty(pos))
        _position.text = pos;
      if (!string.IsNullOrEmpty(state))
        _state.text = state;
    }

    public void Show()
    {
      _img.gameObject.SetActive(true);
    }

    public void Hide()
    {
      _img.gameObject.SetActive(false);
    }

    public void Move(Vector3 point)
    {
      // Moves the whole target object rather than just the image, so the debug texts move with it.
      _killerTarget.transform.position = point;
      _anim.Play("Move");
    }

    public void Set(Vector3 point)
    {
      // Same placement as Move, but plays the Set clip instead.
      _killerTarget.transform.position = point;
      var clip1 = _anim.GetClipByName("Set");
      _anim.Play("Set");
    }
  }
}
