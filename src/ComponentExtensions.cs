using UnityEngine;

/// <summary>
/// Shows or hides the objects of components.
/// </summary>
public static class ComponentExtensions
{
    public static void SetActive(this Component component, bool active)
    {
        component.gameObject.SetActive(active);
    }

    public static void SetActive<T>(this T[] components, bool active) where T : Component
    {
        foreach (T component in components)
        {
            component.gameObject.SetActive(active);
        }
    }
}
