using UnityEngine;

namespace Assets.Scripts.Controllers.Touch
{
  /// <summary>
  /// Чекер коллизий с UObjects
  /// 
  /// </summary>
  public class CharCollideChecker : MonoBehaviour
  {
    /// <summary>
    /// Empty handlers; the component currently does nothing.
    /// </summary>
    private void Start()
    {
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
    }
  }
}
