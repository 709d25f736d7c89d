/*
 * Drives a text console over a HyperConsole tree. Typing filters the children of the current path
 * by substring, and the arrow keys move a highlight through that list. Return runs a highlighted
 * action or descends into a highlighted node, and F12 goes up one level. path, key, recIndex and
 * recCount are shared state, and every change to them goes through UpdateRecomendations, which
 * redraws the path line and the list.
 */
using System.Collections.Generic;
using System.Linq;
using _Utilities;
using UnityEngine;
using UnityEngine.UI;

public class HyperConsoleGUI: MonoBehaviour
{
	public HyperConsole console;

	[SerializeField]
	private Text pathText;

	[SerializeField]
	private InputField input;

	private string key = string.Empty;
	private string path = string.Empty;

	private int recIndex;
	private int recCount;

	private string choosenRecomendation;

	private void Awake()
	{
		console = new HyperConsole();
		input.onValueChanged.AddListener(OnValueChanged);
		input.onEndEdit.AddListener(s =>
		{
			Debug.Log("!!" + s);
		});
	}

	void OnEnable()
	{
		input.text = string.Empty;
	}

	void Start()
	{
		console.AddNode("asd");
		console.AddAction(string.Empty, "aaaaa", null);
		console.AddNode("xz");
	}

	void Update()
	{
		var ind = recIndex;
		// Refocuses the field each frame so keystrokes keep reaching it.
		input.ActivateInputField();
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			ind--;
		}
		if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			ind++;
		}

		// -1 means nothing is highlighted; with three items, Down from index 2 stays at 2, and
		// with none the range collapses to -1.
		ind = Mathf.Clamp(ind, -1, recCount - 1);
		if(ind != recIndex)
		{
			recIndex = ind;
			UpdateRecomendations();
		}

		if(Input.GetKeyDown(KeyCode.Return))
		{
			Submit();
		}

		if(Input.GetKeyDown(KeyCode.F12))
		{
			Back();
		}
	}

	private void Submit()
	{
		if(string.IsNullOrEmpty(choosenRecomendation))
		{
			return;
		}
		// Re-queries with the same path and key, so the index lines up with the list
		// UpdateRecomendations showed.
		var action = console.GetRecomendations(path, key)[recIndex] as HyperAction;
		if(action != null)
		{
			action.Invoke();
			return;
		}
		// A node, not an action, was chosen: descend by appending its name and clearing the
		// filter.
		path += choosenRecomendation + "/";
		input.text = string.Empty;
		// The field fires no change event when it was empty already.
		OnValueChanged(input.text);

	}

	private void OnValueChanged(string value)
	{
		recIndex = -1;
		key = value;
		UpdateRecomendations();
	}

	private void UpdateRecomendations()
	{
		var recs = console.GetRecomendations(path, key).Select(e => e.Name).ToArray();
		recCount = recs.Count();
		if(recIndex != -1)
		{
			choosenRecomendation = recs[recIndex];
			recs[recIndex] = RichTextUtility.Color(recs[recIndex], Color.red);
		}
		else
		{
			choosenRecomendation = string.Empty;
		}

		var pathColored = RichTextUtility.Color(path + ": " + key, Color.blue);

		if(recCount > 0)
		{
			pathText.text = pathColored + "\n" + recs.Aggregate((a, b) => a + "\n" + b);
		}
		else
		{
			pathText.text = pathColored;
		}
	}

	private void Back()
	{
		var parts = path.Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
		var result = string.Empty;
		// Keeps all but the last segment: "a/b/" becomes "a/", and a top-level path becomes empty.
		for(var i = 0; i < parts.Length - 1; i++)
		{
			result += parts[i] + "/";
		}
		path = result;
		recIndex = -1;
		UpdateRecomendations();
	}
}

public abstract class AHyperElement
{
	protected string name;
	protected Sprite icon;

	protected AHyperElement()
	{
	}
	public string Name { get { return name; } }
	public Sprite Icon { get { return icon; } }
}

public class HyperNode: AHyperElement
{
	private List<AHyperElement> children;

	public HyperNode(string name, Sprite icon = null)
	{
		this.name = name;
		this.icon = icon;
		children = new List<AHyperElement>();
	}

	public void Add(AHyperElement element)
	{
		children.Add(element);
	}

	public void AddRange(IEnumerable<AHyperElement> elements)
	{
		children.AddRange(elements);
	}

	public List<AHyperElement> GetChildren()
	{
		// Returns a copy, so callers cannot change the tree through it.
		return new List<AHyperElement>(children);
	}

	public List<AHyperElement> GetChildrenWithFragment(string fragment)
	{
		// Case-sensitive substring match; an empty fragment matches every child.
		return new List<AHyperElement>(children.Where(child => child.Name.Contains(fragment)));
	}
}

public class HyperAction: AHyperElement
{
	private System.Action action;

	public HyperAction(string name, System.Action action, Sprite icon = null)
	{
		this.name = name;
		this.action = action;
		this.icon = icon;
	}

	public void Invoke()
	{
		// An action created with null does nothing when invoked.
		if(action != null)
		{
			action();
		}
	}
}
