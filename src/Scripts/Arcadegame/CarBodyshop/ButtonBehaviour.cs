using UnityEngine;

public class ButtonBehaviour : MonoBehaviour
{
    public bool isTankOpen;
}
