// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// Loads a UI from its XML, as the host does: windows.xml holds the window layouts, xui.xml the
/// window groups that name them, then XUi.Init runs. Each element becomes a view (XUiV_ + its element name) and a
/// controller (the class its controller attribute names, with or without XUiC_, else a plain
/// XUiController of the view's type; a generic one named, such as ComboBoxList, of text); each group is registered with the window manager and its controllers' Init
/// runs.
/// </summary>
public static class XUiFromXml
{
	public static void Load(XUi _xui, string _xuiDir)
	{
		XElement windows = XElement.Load(Path.Combine(_xuiDir, "windows.xml"));
		foreach (XElement groupXml in XElement.Load(Path.Combine(_xuiDir, "xui.xml")).Descendants("window_group"))
		{
			var group = new XUiWindowGroup { xui = _xui };
			group.Controller = CreateController(groupXml, _xui, group, null);
			foreach (XElement window in groupXml.Elements("window"))
			{
				string name = (string)window.Attribute("name");
				Build(windows.Elements("window").First(w => (string)w.Attribute("name") == name), _xui, group, group.Controller);
			}
			_xui.playerUI.windowManager.Add((string)groupXml.Attribute("name"), group);
			group.Controller.Init();
		}
		_xui.Init();
	}

	static XUiController Build(XElement _element, XUi _xui, XUiWindowGroup _group, XUiController _parent)
	{
		Type viewType = FindType("XUiV_" + char.ToUpperInvariant(_element.Name.LocalName[0]) + _element.Name.LocalName.Substring(1)) ?? typeof(XUiView);
		XUiController controller = CreateController(_element, _xui, _group, _parent, typeof(XUiController<>).MakeGenericType(viewType));
		var view = (XUiView)Activator.CreateInstance(viewType);
		view.xui = _xui;
		view.Controller = controller;
		view.id = (string)_element.Attribute("name") ?? "";
		controller.viewComponent = view;
		if (view is XUiV_Window window)
		{
			_xui.windows.Add(window);
		}
		foreach (XAttribute attribute in _element.Attributes())
		{
			if (attribute.Name != "name" && attribute.Name != "controller" && !controller.ParseAttribute(attribute.Name.LocalName, attribute.Value, _parent))
			{
				view.ParseAttributeFromXml(attribute.Name.LocalName, attribute.Value);
			}
		}
		foreach (XElement child in _element.Elements())
		{
			Build(child, _xui, _group, controller);
		}
		return controller;
	}

	/// <summary>The controller its controller attribute names; without one, _plain (a view's: an XUiController of its view type).</summary>
	static XUiController CreateController(XElement _element, XUi _xui, XUiWindowGroup _group, XUiController _parent, Type _plain = null)
	{
		string name = (string)_element.Attribute("controller");
		Type type = name == null ? _plain ?? typeof(XUiController) : FindType(name) ?? FindType("XUiC_" + name);
		if (type == null && name != null && FindType("XUiC_" + name + "`1") is Type generic)
		{
			// A controller of values (ComboBoxList) holds text.
			type = generic.MakeGenericType(typeof(string));
		}
		if (type == null)
		{
			throw new InvalidOperationException("No controller class " + name);
		}
		var controller = (XUiController)Activator.CreateInstance(type, true);
		controller.xui = _xui;
		controller.windowGroup = _group;
		controller.Parent = _parent;
		_parent?.Children.Add(controller);
		return controller;
	}

	static Type FindType(string _name)
	{
		foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type type = assembly.GetType(_name, false);
			if (type != null)
			{
				return type;
			}
		}
		return null;
	}
}
