using UnityEngine;

/// <summary>
/// The menu's sound controller. MainMenu only declares a field of it; the sounds themselves are
/// the AudioSources that MainMenu holds.
/// </summary>
public class SoundController : MonoBehaviour
{
}
