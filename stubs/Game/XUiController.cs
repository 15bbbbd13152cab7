// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

public delegate void XUiEvent_OnPressEventHandler(XUiController _sender, int _mouseButton);

/// <summary>
/// The logic behind one view of a window: the host builds one for every element of the window's
/// XML (the class its controller attribute names, else a plain XUiController), calls Init once,
/// then OnOpen, Update each frame and OnClose, and asks GetBindingValue for the {bindings} of
/// the views.
/// </summary>
public class XUiController
{
	public XUi xui;
	public XUiView viewComponent;
	public XUiController Parent;
	public List<XUiController> Children = new List<XUiController>();
	public XUiWindowGroup windowGroup;
	public bool IsDirty;
	public bool IsOpen;
	/// <summary>A disabled controller's view ignores clicks.</summary>
	public bool Enabled = true;

	public event XUiEvent_OnPressEventHandler OnPress;
	public event XUiEvent_OnPressEventHandler OnPressed;

	public XUiView ViewComponent => viewComponent;

	public XUiWindowGroup WindowGroup => windowGroup;

	public virtual void Init()
	{
		foreach (XUiController child in Children)
		{
			child.Init();
		}
	}

	public virtual void OnOpen()
	{
		IsOpen = true;
		foreach (XUiController child in Children)
		{
			child.OnOpen();
		}
	}

	public virtual void OnClose()
	{
		IsOpen = false;
		foreach (XUiController child in Children)
		{
			child.OnClose();
		}
	}

	public virtual void Update(float _dt)
	{
		foreach (XUiController child in Children)
		{
			child.Update(_dt);
		}
	}

	public virtual bool GetBindingValue(ref string value, string bindingName) => false;

	/// <summary>Puts the gamepad cursor on this controller.</summary>
	public void SelectCursorElement(bool _withDelay = false, bool _overrideCursorMode = false) => xui.CursorElement = this;

	/// <summary>Called for each attribute of the controller's element; true when it was the controller's.</summary>
	public virtual bool ParseAttribute(string _name, string _value, XUiController _parent) => false;

	/// <summary>A click on this controller's view: OnPress, then OnPressed, unless the controller is disabled.</summary>
	public void Pressed(int _mouseButton)
	{
		if (Enabled)
		{
			OnPress?.Invoke(this, _mouseButton);
			OnPressed?.Invoke(this, _mouseButton);
		}
	}

	/// <summary>Sets every {binding} of this controller's views and its children's from GetBindingValue.</summary>
	public void RefreshBindings(bool _forceAll = false)
	{
		viewComponent?.RefreshBindings();
		foreach (XUiController child in Children)
		{
			child.RefreshBindings(_forceAll);
		}
	}

	/// <summary>The first controller below this one whose view has the given name.</summary>
	public XUiController GetChildById(string _id)
	{
		foreach (XUiController child in Children)
		{
			if (child.viewComponent != null && child.viewComponent.ID == _id)
			{
				return child;
			}
			XUiController found = child.GetChildById(_id);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public T GetChildByType<T>() where T : XUiController
	{
		T[] all = GetChildrenByType<T>();
		return all.Length > 0 ? all[0] : null;
	}

	public T[] GetChildrenByType<T>() where T : XUiController
	{
		var found = new List<T>();
		AddChildrenByType(found);
		return found.ToArray();
	}

	void AddChildrenByType<T>(List<T> _found) where T : XUiController
	{
		foreach (XUiController child in Children)
		{
			if (child is T match)
			{
				_found.Add(match);
			}
			child.AddChildrenByType(_found);
		}
	}
}

/// <summary>The controller of a view of known type (a label, a sprite ...): its view as that type.</summary>
public class XUiController<T> : XUiController where T : XUiView
{
	public new T ViewComponent => (T)viewComponent;
}
