/*
 * Runs a scripted joust between a knight riding a sheep and a horse, started by a one-shot timer
 * 15000 to 29999 after Init, and kills any killable NPC the riders run over. Joust rolls whether
 * the knight will fall. The WaitDriveInComplete coroutine then tweens the sheep out, turns it
 * round, and tweens it back while the horse runs the other way. _isRun is set by RunIn and cleared
 * when the sheep's tween completes; it gates both the coroutine's waits and the road-kill checks
 * that a repeating timer runs at both anchors. If a fall was rolled, a repeating distance check
 * knocks the knight off once horse and sheep come within FALL_DISTANCE.
 */
using System.Collections;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	public class UObjKnightAi : UObjectBase
	{
		private const string SHEEP_RUN = "Run";
		private const string SHEEP_STAND = "Stand";
		private const string KNIGHT_RUN = "Run";
		private const string KNIGHT_FAll = "Fall";
		private const string KNIGHT_LANCE_UP = "LanceUp";
		/// <summary>
		/// Used both as the horse-to-sheep distance that triggers the fall and as the road-kill
		/// sphere radius.
		/// </summary>
		private const float FALL_DISTANCE = 10;
		
		private tk2dSpriteAnimator _sheepAnim;
		private tk2dSpriteAnimator _knightAnim;
		private tk2dSpriteAnimator _horseAnim;
		private GameObject _sheepGO;
		private GameObject _knightGO;
		private GameObject _horseGO;
		private GameObject _instSheep;
		private GameObject _instHorse;

		private bool _isRun;
		/// <summary>
		/// Set in Joust, and decides whether CheckPosFall is scheduled for the return ride.
		/// </summary>
		private bool _fall;

		public override void Init(UnityEngine.GameObject clip)
		{
			base.Init(clip);

			_sheepGO = GOManager.GetChildByName(gameObject, "Sheep");
			_knightGO = GOManager.GetChildByName(_sheepGO, "Knight");
			_horseGO = GOManager.GetChildByName(gameObject, "Horse");
			
			_sheepAnim = _sheepGO.GetComponent<tk2dSpriteAnimator>();
			_knightAnim = _knightGO.GetComponent<tk2dSpriteAnimator>();
			_horseAnim = _horseGO.GetComponent<tk2dSpriteAnimator>();
			
			_instSheep = GOManager.GetChildByName(_sheepGO, "InstAnchor");
			_instHorse = GOManager.GetChildByName(_horseGO, "InstAnchor");

			Deactivate();
			
			AddTimer(Random.Range(15000, 30000), Joust, true);
		}

		public void Joust()
		{
			// Random.Range(1, 101) returns 1 to 100, so values 1 to 59 set _fall, a 59 in 100
			// chance.
			if (Random.Range(1, 101) < 60)
			{
				_fall = true;
			}

			StartCoroutine(WaitDriveInComplete(new Vector3(600, 0, 0), new Vector3(800, 0, 0)));
			
			// Three one-shot lance raises at 100, 150 and 200. Each one ends by going back to the
			// run clip.
			AddTimer(100, LanceUp, true);
			AddTimer(150, LanceUp, true);
			AddTimer(200, LanceUp, true);
		}
		
		private void CheckPosFall()
		{
			if (Vector3.Distance(_horseGO.transform.position, _sheepGO.transform.position) < FALL_DISTANCE)
			{
				Fall();
			}
		}
		
		private IEnumerator WaitDriveInComplete(Vector3 vectorKnight, Vector3 vectorCop)
		{
			// Repeating timer that keeps checking both anchors. RoadKill does nothing while _isRun
			// is false, for example during the one-second pause after the turn.
			AddTimer(5, AddPosRoadKill);
			RunIn(vectorKnight);
			
			// Polls every 0.3 seconds until the outbound tween's OnComplete clears _isRun.
			while (_isRun)
			{
				yield return new WaitForSeconds(0.3f);
			}
			
			Stop();
			Flip();
			yield return new WaitForSeconds(1);
			// The tween target is an absolute local position, so this return leg heads for local x
			// = -600.
			RunIn(-vectorKnight);
			
			if (_fall)
			{
				AddTimer(2, CheckPosFall);
			}
			
			// The horse's tween lasts 6 seconds against the sheep's 7, and only the sheep's
			// completion clears _isRun, so the loop below waits for the sheep.
			RunInCop(vectorCop);
			
			while (_isRun)
			{
				yield return new WaitForSeconds(0.3f);
			}
			
			Stop();
			
			// Removes the repeating road-kill and fall-check timers once the return ride is over.
			DeleteTimers();
		}

		private void RunInCop(Vector3 vector)
		{
			HOTween.To(_horseGO.transform, 6, new TweenParms()
				.Prop("localPosition", vector, false)
				.Ease(EaseType.Linear));
		}
		
		private void RunIn(Vector3 vector)
		{
			HOTween.To(_sheepGO.transform, 7, new TweenParms()
				.Prop("localPosition", vector, false)
				.Ease(EaseType.Linear)
				.OnComplete(() => { _isRun = false; }));
			
			_isRun = true;
			_sheepAnim.Play(SHEEP_RUN);
			_knightAnim.Play(KNIGHT_RUN);
		}

		private void Stop()
		{
			_sheepAnim.Play(SHEEP_STAND);
			_knightAnim.Stop();
		}
		
		private void Flip()
		{
			var scale = _sheepGO.transform.localScale;
			// Mirrors the sheep horizontally so the return run faces the other way.
			scale.x *= -1;
			_sheepGO.transform.localScale = scale;
		}
		
		private void Fall()
		{
			//Change parent for delete coordinate sheep for Knight
			_knightGO.transform.parent = gameObject.transform.parent;
			
			_knightAnim.Play(KNIGHT_FAll);
			// After the fall clip, the knight fades out and is deactivated. The Alpha helper is
			// destructed inside its own fade-out callback.
			_knightAnim.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
			{
				_knightAnim.Stop();
				Alpha alpha = new Alpha(_knightGO);
				alpha.OnFadeOut = delegate { alpha.Destruct(); _knightGO.SetActive(false); };
				alpha.FadeOut(0, 40, 20);
			};
		}

		private void LanceUp()
		{
			_knightAnim.Play(KNIGHT_LANCE_UP);
			_knightAnim.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
			{
				_knightAnim.Play(KNIGHT_RUN);
			};
		}

		private void AddPosRoadKill()
		{
			RoadKill(_instSheep.transform.position);
			RoadKill(_instHorse.transform.position);
		}
		
		private void RoadKill(Vector3 pos)
		{
			if (!_isRun) return;
			
			// The 1 << 9 mask limits the overlap to colliders on layer 9.
			Collider[] hitColliders = Physics.OverlapSphere(pos, FALL_DISTANCE, 1 << 9);
			
			for (int i = 0; i < hitColliders.Length; i++)
			{
				// Skips colliders that belong to this object itself.
				if (gameObject.GetInstanceID() != hitColliders[i].gameObject.GetInstanceID())
				{
					var npcController = NpcController.GetNpcFromObject(hitColliders[i].gameObject);

					if (npcController != null)
					{
						// Only living, killable NPCs are hit. The accident, reported and covered
						// flags are set before KillNpc, so they are already in place when the kill
						// is processed.
						if (!npcController.StatusData.IsDead && npcController.StatusData.IsKillable)
						{
							npcController.StatusData.KilledWithAccident = true;
							npcController.StatusData.IsReportedToCops = true;
							npcController.StatusData.IsCovered = true;

							NpcController.KillNpc(npcController);
							npcController.ShowHorizontalRoadBloodTraceAndHideBody();
						}
					}
				}
			}
		}

		public override void Use()
		{
			base.Use(); 
			
		}

		private void OnDestroy()
		{
			Destruct();
		}
	}
}
