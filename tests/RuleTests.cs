/*
 * Gives the rule tests helpers that find menu screens and components by name, and that read, write
 * and call non-public members through reflection.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// Shared steps of the rule tests (RuleTests*.cs): screens by name and the private members a rule lives in.
public abstract class RuleTest : PlayerTest
{
	/// <summary>
	/// Public and private instance members only; static members are never matched.
	/// </summary>
	const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	protected static MenuScreen Menu(string name)
	{
		return GameManager.MenuSystem.GetScreen(name);
	}

	protected static T In<T>(string screen, string name = null) where T : Component
	{
		// Inactive children are searched too; with no name the first T found is returned, and null
		// when none matches.
		return Array.Find(Menu(screen).GetComponentsInChildren<T>(true), c => name == null || c.gameObject.name == name);
	}

	protected static T Get<T>(object target, string field)
	{
		for (Type t = target.GetType(); ; t = t.BaseType)
		{
			// DeclaredOnly on each step up BaseType reaches private fields declared in a base
			// class, which one GetField on the runtime type does not return.
			FieldInfo f = t.GetField(field, ANY | BindingFlags.DeclaredOnly);
			if (f != null)
				return (T)f.GetValue(target);
		}
	}

	protected static object Call(object target, string method, params object[] args)
	{
		return target.GetType().GetMethod(method, ANY).Invoke(target, args);
	}

	protected static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, ANY).SetValue(target, value);
	}
}
