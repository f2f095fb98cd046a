/*
 * Shares a fixed test string through the ShareBunch singleton.
 */
using UnityEngine;

public class ShareSceneController : MonoBehaviour
{
    public void Share()
    {
        ShareBunch.GetInstance().ShareText("Native Sharing Test");
    }
}
