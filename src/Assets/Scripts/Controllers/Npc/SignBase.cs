/*
 * Describes one overhead NPC sign and builds it from a state type. GetSignByTid starts from
 * defaults: upper slot, animated clip, white, no emitter, zero offset, and priority equal to the
 * enum value. It then overrides offset, slot, colour, drawing style or particle emitter per state.
 * SignController asks for these signs and keeps, for each slot, the one with the lowest Priority.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
	public class SignBase
	{
		/// <summary>
		/// Lower wins. Most types keep their enum number, so Poisoned (10) beats Attention2 (14),
		/// while the button prompts below are forced to 0.
		/// </summary>
		public int Priority;
		public StateAnimationTypeE Type;
		public AliginPositionE AliginPosType;
		public SignClipTypeE SignContainerType;
		public SignEmmiterTypeE SignEmmiterType;
		/// <summary>
		/// Only bar signs use this. SignController recomputes it on every draw as
		/// DimensionsOnePercent.x times a 0–100 value, with the height fixed at 1.
		/// </summary>
		public Vector2 Dimensions = Vector2.zero;
		/// <summary>
		/// Bar size for one percent. 14/100 gives 0.14 width per percent, so the bar is 14 wide at
		/// 100.
		/// </summary>
		public Vector2 DimensionsOnePercent = Vector2.zero;
		/// <summary>
		/// Added to the container's default upper or lower position in
		/// SignController.SignParamsUpdate.
		/// </summary>
		public Vector2 PositionModification = Vector2.zero;
		/// <summary>
		/// Used by SignContainer as the animation clip name, so each animated state needs a clip
		/// named exactly like its enum member.
		/// </summary>
		public string Name = string.Empty;
		public Color SignColor = Color.white;
		public string UpdateTag = string.Empty;
		/// <summary>
		/// Shown only when SignContainerType is Textsign.
		/// </summary>
		public string TextSign = string.Empty;

		/// <summary>
		/// Returns a new instance on every call. States with no case below, such as Blind, InLove
		/// or Poisoned, keep all defaults and play their animation in the upper slot.
		/// </summary>
		public static SignBase GetSignByTid(StateAnimationTypeE type)
		{
			SignBase signBase = new SignBase
			{
				Type = type,
				Name = type.ToString(),
				Priority = (int)type
			};
			switch (type)
			{
			case StateAnimationTypeE.Stun:
				signBase.PositionModification = new Vector2(-2f, -20f);
				break;
			case StateAnimationTypeE.WaterBubble:
				signBase.PositionModification = new Vector2(-15f, -15f);
				break;
			// Priority 0 lets this prompt win the upper slot over any other upper sign. On ties,
			// the sign added earlier wins.
			case StateAnimationTypeE.XboxUseGoButton:
				signBase.PositionModification = new Vector2(-1f, -15f);
				signBase.Priority = 0;
				break;
			case StateAnimationTypeE.XboxAdvanceButton:
				signBase.PositionModification = new Vector2(-1f, -15f);
				signBase.Priority = 0;
				break;
			case StateAnimationTypeE.KeyboardUseGoButton:
				signBase.PositionModification = new Vector2(-1f, -15f);
				signBase.Priority = 0;
				break;
			case StateAnimationTypeE.Attention2:
				signBase.AliginPosType = AliginPositionE.Lower;
				break;
			case StateAnimationTypeE.Terrifying:
				signBase.PositionModification = new Vector2(-1f, 6f);
				break;
			case StateAnimationTypeE.VampireAgression:
				signBase.PositionModification = new Vector2(0f, 5f);
				signBase.SignEmmiterType = SignEmmiterTypeE.VampAgression;
				break;
			case StateAnimationTypeE.VampireStun:
				signBase.PositionModification = new Vector2(-5f, -15f);
				signBase.SignEmmiterType = SignEmmiterTypeE.VampStun;
				break;
			case StateAnimationTypeE.Handcuffs:
				signBase.PositionModification = new Vector2(-2f, 2f);
				break;
			case StateAnimationTypeE.Phone:
				signBase.PositionModification = new Vector2(-1f, 7f);
				break;
			case StateAnimationTypeE.XboxAttackButton:
				signBase.PositionModification = new Vector2(-1f, 7f);
				break;
			case StateAnimationTypeE.KeyboardAttackButton:
				signBase.PositionModification = new Vector2(-1f, 7f);
				break;
			case StateAnimationTypeE.Question:
				signBase.PositionModification = new Vector2(-1f, 10f);
				break;
			case StateAnimationTypeE.SuspensionBar:
				signBase.PositionModification = new Vector2(-7f, 3f);
				// At SuspVal 50 the bar is 0.14 × 50 = 7 wide.
				signBase.DimensionsOnePercent = new Vector2(14f, 1f) / 100f;
				signBase.SignContainerType = SignClipTypeE.SlicedSign;
				// SignContainer turns this emitter on only once the bar width reaches its full 14.
				signBase.SignEmmiterType = SignEmmiterTypeE.MaxSusp;
				break;
			case StateAnimationTypeE.SprintBar:
				signBase.PositionModification = new Vector2(-7f, 10f);
				signBase.DimensionsOnePercent = new Vector2(14f, 1f) / 100f;
				// Lower slot, so it can show together with an upper sign.
				signBase.AliginPosType = AliginPositionE.Lower;
				signBase.SignColor = Color.green;
				signBase.SignContainerType = SignClipTypeE.SlicedSign;
				break;
			case StateAnimationTypeE.Massacre:
				signBase.PositionModification = new Vector2(-7f, 10f);
				signBase.DimensionsOnePercent = new Vector2(14f, 1f) / 100f;
				signBase.AliginPosType = AliginPositionE.Lower;
				signBase.SignColor = Color.yellow;
				signBase.SignContainerType = SignClipTypeE.SlicedSign;
				break;
			case StateAnimationTypeE.Target:
				// Sits in the lower slot, leaving the upper one for the attack button prompt that
				// is added with it.
				signBase.SignColor = Color.red;
				signBase.AliginPosType = AliginPositionE.Lower;
				signBase.PositionModification = new Vector2(-1f, -20f);
				break;
			case StateAnimationTypeE.Siren:
				signBase.PositionModification = new Vector2(-5f, -25f);
				signBase.SignEmmiterType = SignEmmiterTypeE.Siren;
				break;
			}
			return signBase;
		}

		/// <summary>
		/// Picks which child visual SignContainer enables: animated sprite, stretched bar or text.
		/// </summary>
		public enum SignClipTypeE
		{
			AnimatorSign,
			SlicedSign,
			Textsign
		}

		/// <summary>
		/// Each value is also the default Priority, and each name is the animation clip name.
		/// </summary>
		public enum StateAnimationTypeE
		{
			XboxAttackButton = 0,
			KeyboardAttackButton = 1,
			KeyboardPickBodyButton = 2,
			SprintBar = 3,
			Handcuffs = 4,
			Phone = 5,
			SuspensionBar = 6,
			WaterBubble = 7,
			Stun = 8,
			VampireStun = 9,
			Poisoned = 10,
			Achtung = 11,
			Target = 12,
			Attention = 13,
			Attention2 = 14,
			StarsRolling = 15,
			XboxUseGoButton = 16,
			XboxDanceButton = 17,
			XboxUseHandItemButton = 18,
			XboxAimButton = 19,
			XboxAdvanceButton = 20,
			Question = 21,
			Terrifying = 22,
			Siren = 23,
			KeyboardUseGoButton = 24,
			KeyboardDanceButton = 25,
			KeyboardUseHandItemButton = 26,
			KeyboardAimButton = 27,
			InLove = 28,
			XboxRBButton = 29,
			Blind = 30,
			Massacre = 31,
			InAttack = 32,
			KeyCode_R = 33,
			KeyCode_T = 34,
			VampireAgression = 35
		}

		/// <summary>
		/// Picks which of the two containers shows the sign, and the default position used for it.
		/// </summary>
		public enum AliginPositionE
		{
			Upper,
			Lower
		}

		/// <summary>
		/// Picks which emitter SignContainer enables. No leaves all of them off.
		/// </summary>
		public enum SignEmmiterTypeE
		{
			No,
			Siren,
			MaxSusp,
			VampAgression,
			VampStun
		}
	}
}
