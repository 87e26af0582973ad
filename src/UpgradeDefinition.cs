/*
 * Inspector-edited, serializable record that pairs an upgrade type with its icon, name and
 * descriptive text, exposed through read-only properties.
 */
using System;
using UnityEngine;

[Serializable]
public class UpgradeDefinition
{
    public UpgradeEnum Type { get { return type; } }
    public Sprite Icon { get { return icon; } }
    public string Comment { get { return comment; } }
    public string Name { get { return name; } }

    [SerializeField] private UpgradeEnum type;
    [SerializeField] private Sprite icon;
    [SerializeField] private string comment;
    [SerializeField] private string name;
}
