/*
 * Runs the overhead signs of one NPC using two slots, upper and lower. Init creates both slots
 * from one prefab, and Init must run before DrawSigns. DrawSigns does nothing unless the NPC's
 * StatusData.NeedUpdate flag is set. When it is, DrawSigns clears the flag, rebuilds the candidate
 * signs from status flags, and picks the lowest-priority sign for each slot. Each chosen sign is
 * then positioned, its bar width updated, and it is handed to its SignContainer. Destruct drops
 * all references, so no later DrawSigns may run.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
	public class SignController
	{
		private NpcBase _npc;
		private SignContainer _signUpperContainer = new SignContainer();
		private SignContainer _signLowerContainer = new SignContainer();
		private float _lastTimeChangedCache = -1f;
		private List<SignBase> _signsList = new List<SignBase>();
		private Vector2 _defaultUpperSignPos = Vector2.zero;
		/// <summary>
		/// The lower slot sits 10 units below the upper one before each sign's own offset is added.
		/// </summary>
		private Vector2 _defaultLowerSignPos = new Vector2(0f, -10f);

		/// <summary>
		/// The upper slot must be set up first, because the lower slot is cloned from its Clip. The
		/// two get different Z values so they don't share depth.
		/// </summary>
		public void Init(NpcBase npc)
		{
			_npc = npc;
			GameObject gameObject = Assets.Scripts.Core.GameObjectManager.GOManager.LoadFromResources("Stuff/NpcSignContainer");
			gameObject.gameObject.SetActive(false);
			gameObject.gameObject.name = "UpperSign";
			Assets.Scripts.Core.GameObjectManager.GOManager.SetParent(_npc.GetNpcCompsData().SignAncor, gameObject.gameObject);
			Assets.Scripts.Core.GameObjectManager.GOManager.SetZ(gameObject.gameObject, -2f);
			_signUpperContainer.Init(gameObject);
			GameObject gameObject2 = Assets.Scripts.Core.GameObjectManager.GOManager.Instantiate(_signUpperContainer.Clip);
			gameObject2.gameObject.name = "LowerSign";
			Assets.Scripts.Core.GameObjectManager.GOManager.SetParent(_npc.GetNpcCompsData().SignAncor, gameObject2.gameObject);
			Assets.Scripts.Core.GameObjectManager.GOManager.SetZ(gameObject2.gameObject, -5f);
			_signLowerContainer.Init(gameObject2);
		}

		/// <summary>
		/// Rebuilt from scratch on every redraw. The order of the checks settles ties, because the
		/// priority sort keeps list order for equal priorities.
		/// </summary>
		private void UpdateSignsList()
		{
			_signsList.Clear();
			if ((_npc.StatusData.IsStuned || _npc.StatusData.IsDrunkSleep) && !_npc.StatusData.IsArrested && !_npc.StatusData.IsDead)
			{
				// A drunk-sleeping vampire gets the plain Stun sign. Only a stunned vampire that
				// isn't drunk-sleeping gets VampireStun.
				if (_npc.StatusData.IsVampire && !_npc.StatusData.IsDrunkSleep)
				{
					_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.VampireStun));
				}
				else
				{
					_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Stun));
				}
			}
			// Shows the bar when either the flag is set or suspicion is at least 80. For example,
			// SuspVal 80 shows it with ShowSuspSign false.
			if ((_npc.StatusData.ShowSuspSign || _npc.StatusData.SuspVal >= 80f) && !_npc.StatusData.IsArrested && !_npc.StatusData.IsDead)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.SuspensionBar));
			}
			if (_npc.StatusData.MassacreTimeVal > 0f && !_npc.StatusData.IsArrested && !_npc.StatusData.IsDead)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Massacre));
			}
			if (_npc.StatusData.IsBlinded && !_npc.StatusData.IsArrested && !_npc.StatusData.IsDead)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Blind));
			}
			if (_npc.StatusData.IsCallingCops)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Phone));
			}
			if (_npc.StatusData.IsHandcuffs)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Handcuffs));
			}
			if (_npc.StatusData.IsWitnessSign)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Attention2));
			}
			// Only the sprint bar depends on the player having control.
			if ((_npc.StatusData.IsSprinting || _npc.StatusData.IsExhausted) && Game.GameController.Instance.PlayerCanControll)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.SprintBar));
			}
			if (_npc.StatusData.AgressiveVampire && _npc.StatusData.CarryingNpc == null)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.VampireAgression));
			}
			if (_npc.StatusData.IsTarget)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Target));
				// The button type comes from the input controller. As a button prompt it usually
				// outranks the other upper signs.
				_signsList.Add(SignBase.GetSignByTid(InputButtonSignController.Instance.GetAttackButtonSign()));
			}
			if (_npc.StatusData.UnderSurveillance)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Question));
			}
			if (_npc.StatusData.InLove && !_npc.StatusData.IsDead)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.InLove));
			}
			if (_npc.StatusData.IsDrowing && _npc.StatusData.CarryingNpc == null && !_npc.StatusData.IsDead && (_npc.StatusData.IsDrunkSleep || _npc.StatusData.IsStuned))
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.WaterBubble));
			}
			if (_npc.StatusData.IsPoisoned && !_npc.StatusData.IsDead)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Poisoned));
			}
			if (_npc.StatusData.IsAlerted)
			{
				// Terrifying may be added twice, here and for InAttack. That changes nothing,
				// because each slot shows only one sign.
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Terrifying));
			}
			if (_npc.StatusData.IsReportedToCops && !_npc.StatusData.IsCovered && _npc.StatusData.CarryingNpc == null)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Siren));
			}
			if (_npc.StatusData.InAttack && !_npc.StatusData.IsDead)
			{
				_signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Terrifying));
			}
		}

		/// <summary>
		/// Width = one-percent width × current value. For example, Massacre with MassacreTimeVal 25
		/// gives 0.14 × 25 = 3.5. Other types keep their Dimensions.
		/// </summary>
		private void UpdateSignProgress(SignBase sign)
		{
			if (sign.Type == SignBase.StateAnimationTypeE.SuspensionBar)
			{
				sign.Dimensions = new Vector2(sign.DimensionsOnePercent.x * _npc.StatusData.SuspVal, 1f);
			}
			else if (sign.Type == SignBase.StateAnimationTypeE.SprintBar)
			{
				sign.Dimensions = new Vector2(sign.DimensionsOnePercent.x * _npc.ParamsData.GetSprintCharge(), 1f);
			}
			else if (sign.Type == SignBase.StateAnimationTypeE.Massacre)
			{
				sign.Dimensions = new Vector2(sign.DimensionsOnePercent.x * _npc.StatusData.MassacreTimeVal, 1f);
			}
		}

		/// <summary>
		/// With Stun (8) and SuspensionBar (6) both in the upper slot, the ordering shows the bar.
		/// Massacre, SprintBar, Target and Attention2 compete separately for the lower slot.
		/// </summary>
		public void DrawSigns()
		{
			if (!_npc.StatusData.NeedUpdate)
			{
				return;
			}
			// Cleared before rebuilding, so signs change only when something sets the flag again.
			_npc.StatusData.NeedUpdate = false;
			UpdateSignsList();
			SignBase sign = _signsList.Where(x => x.AliginPosType == SignBase.AliginPositionE.Upper).OrderBy(e => e.Priority).FirstOrDefault();
			SignParamsUpdate(_signUpperContainer, sign);
			sign = _signsList.Where(x => x.AliginPosType == SignBase.AliginPositionE.Lower).OrderBy(e => e.Priority).FirstOrDefault();
			SignParamsUpdate(_signLowerContainer, sign);
		}

		/// <summary>
		/// A null sign means the slot has no candidate, so its clip is hidden.
		/// </summary>
		private void SignParamsUpdate(SignContainer signContainer, SignBase sign)
		{
			if (sign == null)
			{
				signContainer.Clip.SetActive(false);
				return;
			}
			signContainer.Clip.SetActive(true);
			Vector2 vector = ((sign.AliginPosType != SignBase.AliginPositionE.Lower) ? (_defaultUpperSignPos + sign.PositionModification) : (_defaultLowerSignPos + sign.PositionModification));
			// Keeps the Z set in Init and replaces only X and Y.
			signContainer.Clip.transform.localPosition = new Vector3(vector.x, vector.y, signContainer.Clip.transform.localPosition.z);
			// Must run before UpdateContainer, which copies Dimensions into the sliced sprite.
			UpdateSignProgress(sign);
			signContainer.UpdateContainer(sign);
		}

		/// <summary>
		/// After this, DrawSigns and Init would dereference nulls.
		/// </summary>
		public void Destruct()
		{
			_signsList.Clear();
			_signsList = null;
			_npc = null;
			_signUpperContainer = null;
			_signLowerContainer = null;
		}
	}
}
