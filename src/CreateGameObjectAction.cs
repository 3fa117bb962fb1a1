/*
 * On entry, waits CreateDelayTime seconds and then instantiates the Resources prefab named
 * PrefabName. On leave, it stops a pending creation and destroys the created object, then unloads
 * unused assets and runs a garbage collection.
 */
using System;
using System.Collections;
using UnityEngine;

public class CreateGameObjectAction : GameStateAction
{

    public string PrefabName;
    public float CreateDelayTime;
    private GameObject _CreateObject;

    protected override void OnEnter()
    {
        StartCoroutine("Create");
    }

    protected override void OnLeave()
    {
        StopCoroutine("Create");
        if (_CreateObject != null)
        {
            GameObject.DestroyImmediate(_CreateObject);
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
    }



    IEnumerator Create()
    {
        yield return new WaitForSeconds(CreateDelayTime);
        _CreateObject = UnityEngine.Object.Instantiate(Resources.Load(PrefabName)) as GameObject;
    }
	
}
