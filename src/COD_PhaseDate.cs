/*
 * Holds one public number field; all of its methods are empty.
 */
using UnityEngine;

[System.Serializable]
public class COD_PhaseDate : MonoBehaviour
{
    public int number;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
