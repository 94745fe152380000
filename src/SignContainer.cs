/*
 * Wraps one sign GameObject, which holds three visuals (animated sprite, stretched sliced sprite,
 * text) and four particle emitters. Init looks up these children by name, so it must run before
 * UpdateContainer. UpdateContainer hides all visuals and shows the sign's clip. It then enables
 * only the visual matching the sign's type and finally sets the emitters.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Npc;
using UnityEngine;

public class SignContainer
{
	public GameObject Clip;
	public tk2dSpriteAnimator SignNormalAnimator;
	public tk2dSlicedSprite SignSliced;
	public tk2dTextMesh SignText;
	public GameObject EmmitersContainer;
	public ZennerelEmitter SirenEmmiter;
	public ZennerelEmitter MaxSuspEmmiter;
	public ZennerelEmitter VampAgressionEmmiter;
	public ZennerelEmitter VampStunEmmiter;
	private NpcBase _npc;
	private SignBase _signData;

	/// <summary>
	/// Expects children named SignNormal, SignSliced, SignText and Emmiters, with the four emitters
	/// under Emmiters.
	/// </summary>
	public void Init(GameObject clip, NpcBase npc = null)
	{
		Clip = clip;
		_npc = npc;
		SignNormalAnimator = Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(Clip, "SignNormal").GetComponent<tk2dSpriteAnimator>();
		SignSliced = Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(Clip, "SignSliced").GetComponent<tk2dSlicedSprite>();
		SignText = Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(Clip, "SignText").GetComponent<tk2dTextMesh>();
		EmmitersContainer = Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(Clip, "Emmiters");
		SirenEmmiter = Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(EmmitersContainer, "SirenEmmiter").GetComponent<ZennerelEmitter>();
		MaxSuspEmmiter = Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(EmmitersContainer, "MaxSuspEmmiter").GetComponent<ZennerelEmitter>();
		VampAgressionEmmiter = Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(EmmitersContainer, "VampAgression").GetComponent<ZennerelEmitter>();
		VampStunEmmiter = Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(EmmitersContainer, "VampStun").GetComponent<ZennerelEmitter>();
	}

	public void UpdateContainer(SignBase sign)
	{
		// Hiding all three visuals first means a sign that changes type leaves nothing of the
		// previous one visible.
		SignNormalAnimator.gameObject.SetActive(false);
		SignSliced.gameObject.SetActive(false);
		SignText.gameObject.SetActive(false);
		Clip.SetActive(true);
		_signData = sign;
		if (sign.SignContainerType == SignBase.SignClipTypeE.AnimatorSign)
		{
			UpdateAnimated();
		}
		else if (sign.SignContainerType == SignBase.SignClipTypeE.Textsign)
		{
			UpdateText();
		}
		else if (sign.SignContainerType == SignBase.SignClipTypeE.SlicedSign)
		{
			UpdateSliced();
		}
		UpdateEmmiters();
	}

	private void UpdateAnimated()
	{
		SignNormalAnimator.Sprite.color = _signData.SignColor;
		SignNormalAnimator.gameObject.SetActive(true);
		// Restarting on every redraw would reset the clip to its first frame.
		if (!SignNormalAnimator.IsPlaying(_signData.Name))
		{
			SignNormalAnimator.Play(_signData.Name);
		}
	}

	private void UpdateText()
	{
		SignText.gameObject.SetActive(true);
		SignText.color = _signData.SignColor;
		SignText.text = _signData.TextSign;
	}

	private void UpdateSliced()
	{
		SignSliced.gameObject.SetActive(true);
		SignSliced.color = _signData.SignColor;
		// Width was already computed by SignController.UpdateSignProgress for this sign.
		SignSliced.dimensions = _signData.Dimensions;
	}

	private void UpdateEmmiters()
	{
		// All emitters go off first, so at most one stays on.
		Assets.Scripts.Core.GameObjectManager.GOManager.DeactivateAllChilds(EmmitersContainer);
		if (_signData.SignEmmiterType == SignBase.SignEmmiterTypeE.Siren)
		{
			SirenEmmiter.gameObject.SetActive(true);
		}
		else if (_signData.SignEmmiterType == SignBase.SignEmmiterTypeE.MaxSusp)
		{
			// Compares rounded-up widths, so a nearly full bar counts as full. With SuspVal 99.5
			// the width is about 13.93, which rounds up to 14, the same as the full 0.14 × 100.
			MaxSuspEmmiter.gameObject.SetActive(Mathf.Ceil(SignSliced.dimensions.x) >= Mathf.Ceil(_signData.DimensionsOnePercent.x * 100f));
		}
		else if (_signData.SignEmmiterType == SignBase.SignEmmiterTypeE.VampAgression)
		{
			VampAgressionEmmiter.gameObject.SetActive(true);
		}
		else if (_signData.SignEmmiterType == SignBase.SignEmmiterTypeE.VampStun)
		{
			VampStunEmmiter.gameObject.SetActive(true);
		}
	}
}
