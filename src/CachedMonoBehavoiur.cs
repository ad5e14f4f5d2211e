/*
 * Caches the first component of each requested type on this GameObject, so repeat calls to
 * GetComponentCached skip the GetComponent search.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class CachedMonoBehavoiur : MonoBehaviour
{
    private readonly Dictionary<Type, Object> cache = new Dictionary<Type, Object>();

    protected T GetComponentCached<T>() where T : Object
    {
        var type = typeof(T);
        if (cache.ContainsKey(type))
        {
            return (T) cache[type];
        }

        var component = GetComponent<T>();
        // A missing component is not stored, so later calls search again.
        if (component != null)
        {
            cache.Add(type, component);
        }

        return component;
    }
}
