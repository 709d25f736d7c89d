using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HyperConsole
{
	private HyperNode root = new HyperNode("root");
	public HyperConsole()
	{
	}

	public void AddNode(string path, Sprite icon = null)
	{
		var parts = SplitPath(path);
		MoveToNode(root, parts, true, icon);
	}

	public void AddAction(string path, string name, System.Action action, Sprite icon = null)
	{
		var act = new HyperAction(name, action, icon);
		var parts = SplitPath(path);
		MoveToNode(root, parts).Add(act);
	}

	public List<AHyperElement> GetRecomendations(string path, string name)
	{
		var parts = SplitPath(path);

		var node = MoveToNode(root, parts, false);
		if(node == null)
		{
			return new List<AHyperElement>();
		}
		return node.GetChildrenWithFragment(name);
	}

	/// <summary>
	/// Walks the path one part at a time and creates missing nodes on the way, the last with the
	/// given icon, unless allowToCreateNodes is false; it consumes the given list.
	/// </summary>
	private HyperNode MoveToNode(HyperNode node, List<string> parts, bool allowToCreateNodes = true, Sprite icon = null)
	{
		if(parts.Count == 0)
		{
			return node;
		}

		// Only nodes are followed; an action with the same name as a path part is passed over.
		var child = node.GetChildren().FirstOrDefault(c => c is HyperNode && c.Name == parts[0]) as HyperNode;
		if(child == null)
		{
			if(allowToCreateNodes)
			{
				child = new HyperNode(parts[0], parts.Count == 1 ? icon : null);
				node.Add(child);
			}
			else
			{
				return null;
			}
		}

		parts.RemoveAt(0);

		return MoveToNode(child, parts, allowToCreateNodes, icon);
	}

	private List<string> SplitPath(string path)
	{
		// Empty parts are dropped, so "a//b/" and "a/b" reach the same node and an empty path
		// means the root.
		return path.Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
	}
}
