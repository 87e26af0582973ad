/*
 * Inspector-filled list of upgrade definitions with a linear lookup by type that returns the first
 * match, or null when none matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradeDefinitionContainer : MonoBehaviour
{
    [SerializeField]
    private List<UpgradeDefinition> upgradeDefinitionList;

    public UpgradeDefinition GetUpgradeDefinition(UpgradeEnum type)
	{
        foreach(UpgradeDefinition ud in upgradeDefinitionList)
		{
            if (ud.Type == type)
                return ud;
		}
	    return null;
	}
}
