/*
 * Event argument type that carries no data beyond EventArgs.
 */
using System;

public class WindowEventArgs : EventArgs
{
    
	public WindowEventArgs(){}
}
