// Stand-in for the game's Remix options menu: each element keeps what it is given.
using System.Collections.Generic;
using UnityEngine;

namespace Menu.Remix.MixedUI;

public class OptionInterface
{
    public ConfigHolder config = new();
    public OpTab[] Tabs;

    public virtual void Initialize()
    {
    }
}

public class ConfigHolder
{
    /// <summary>
    /// Bind only builds the Configurable; Remix's ConfigHolder also keeps it for saving and
    /// loading.
    /// </summary>
    public Configurable<T> Bind<T>(string key, T defaultValue) => new() { key = key, Value = defaultValue };
}

public class Configurable<T>
{
    public string key;
    public T Value;
}

public class OpTab(OptionInterface owner, string name)
{
    public string name = name;
    public List<UIelement> items = new();

    public void AddItems(params UIelement[] elements) => items.AddRange(elements);
}

public class UIelement(Vector2 pos)
{
    public Vector2 pos = pos;
    public string description;
}

public class OpLabel(float x, float y, string text) : UIelement(new Vector2(x, y))
{
    public string text = text;
}

public class OpCheckBox(Configurable<bool> cfg, Vector2 pos) : UIelement(pos)
{
    public Configurable<bool> cfg = cfg;
}
