using UnityEngine;

// The loading bar's component; the bar itself is the Image that LoadingPage fills.
public class GUIProgressBar : MonoBehaviour
{
}
