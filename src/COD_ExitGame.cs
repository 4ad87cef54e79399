/*
 * Quits the application whenever something calls or sends it Actions.
 */
using System;
using UnityEngine;

[System.Serializable]
public class COD_ExitGame : MonoBehaviour
{
    public COD_ExitGame()
    {
    }

    public void Actions()
    {
        Application.Quit();
    }
}
