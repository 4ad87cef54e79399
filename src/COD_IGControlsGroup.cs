/*
 * Component whose Start and Update are empty, so it adds no behaviour to its object.
 */
using System;
using System.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class COD_IGControlsGroup : MonoBehaviour
{
    public COD_IGControlsGroup()
    {}

    public virtual void Start()
    {}

    public virtual void Update()
    {}
}
