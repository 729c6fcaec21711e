using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests share: the home folder and Mono's registry of Tests.runsettings, the
/// message boxes closed as they come, and the X display's windows read through Xlib.
/// </summary>
static class Desktop
{
	public static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

	static Desktop()
	{
		Assert.Equal("/tmp/fleetdvd-tests", Home);
	}

	public static RegistryKey FleetDVDKey()
	{
		return Registry.LocalMachine.CreateSubKey("Software\\Zentatix\\FleetDVD");
	}

	/// <summary>Runs the action, closing each message box it shows; returns their captions.</summary>
	public static List<string> CloseBoxes(Action action)
	{
		List<string> captions = new List<string>();
		using (Timer timer = new Timer())
		{
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
					if (form.Modal)
					{
						captions.Add(form.Text);
						form.Close();
					}
			};
			timer.Start();
			action();
		}
		return captions;
	}

	public static Form Show(string title)
	{
		Form form = new Form();
		form.Text = title;
		form.Show();
		Application.DoEvents();
		return form;
	}

	[DllImport("libX11.so.6")]
	static extern IntPtr XOpenDisplay(IntPtr name);
	[DllImport("libX11.so.6")]
	static extern IntPtr XDefaultRootWindow(IntPtr display);
	[DllImport("libX11.so.6")]
	static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
	[DllImport("libX11.so.6")]
	static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
	[DllImport("libX11.so.6")]
	static extern int XGetInputFocus(IntPtr display, out IntPtr window, out int revertTo);

	static readonly IntPtr display = XOpenDisplay(IntPtr.Zero);

	static string Title(IntPtr window)
	{
		IntPtr name;
		return XFetchName(display, window, out name) != 0 ? Marshal.PtrToStringAnsi(name) : null;
	}

	/// <summary>The titles of the named top-level windows, top of the stacking order first.</summary>
	public static List<string> Titles()
	{
		IntPtr root, parent, children;
		int count;
		XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out count);
		List<string> titles = new List<string>();
		for (int i = count - 1; i >= 0; i--)
		{
			string title = Title(Marshal.ReadIntPtr(children, i * IntPtr.Size));
			if (!string.IsNullOrEmpty(title))
				titles.Add(title);
		}
		return titles;
	}

	public static string FocusTitle()
	{
		IntPtr window;
		int revertTo;
		XGetInputFocus(display, out window, out revertTo);
		return Title(window);
	}
}
