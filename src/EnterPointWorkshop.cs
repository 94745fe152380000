using UnityEngine;

/// <summary>
/// The entry component of the "Workshop" scene.
/// </summary>
public class EnterPointWorkshop : MonoBehaviour
{
    private void Awake()
    {
        Time.timeScale = 1;
        ApploaderWorkshop.Init();
    }
}
