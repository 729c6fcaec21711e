/* Stand-in for user32.dll on Linux: the four calls Executor makes, over Xlib on the
 * running display. Built to libuser32.so beside OwnSoftwareExecute.exe, where Mono
 * binds DllImport("user32.dll") and DllImport("user32") to it. */
#include <string.h>
#include <X11/Xlib.h>

#define HWND_BOTTOM 1
#define SWP_NOZORDER 0x0004
#define SWP_SHOWWINDOW 0x0040

typedef int (*EnumWindowsProc)(int hWnd, int lParam);

static Display *display(void)
{
	static Display *d;
	if (!d)
		d = XOpenDisplay(NULL);
	return d;
}

/* Calls back with each top-level window, top of the stacking order first. */
int EnumWindows(EnumWindowsProc ewp, int lParam)
{
	Window root, parent, *children;
	unsigned int n;
	if (!display() || !XQueryTree(display(), DefaultRootWindow(display()), &root, &parent, &children, &n))
		return 0;
	while (n > 0 && ewp((int)children[n - 1], lParam))
		n--;
	if (children)
		XFree(children);
	return 1;
}

int GetWindowText(int hWnd, char *title, int size)
{
	char *name = NULL;
	if (size <= 0)
		return 0;
	title[0] = '\0';
	if (display() && XFetchName(display(), (Window)hWnd, &name) && name) {
		strncpy(title, name, size - 1);
		title[size - 1] = '\0';
		XFree(name);
	}
	return strlen(title);
}

int SetWindowPos(int hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags)
{
	if (!display())
		return 0;
	if (wFlags & SWP_SHOWWINDOW)
		XMapWindow(display(), (Window)hwnd);
	if (!(wFlags & SWP_NOZORDER)) {
		if (hWndInsertAfter == HWND_BOTTOM)
			XLowerWindow(display(), (Window)hwnd);
		else
			XRaiseWindow(display(), (Window)hwnd);
	}
	XSync(display(), False);
	return 1;
}

int SetForegroundWindow(int hWnd)
{
	XWindowAttributes attributes;
	if (!display() || !XGetWindowAttributes(display(), (Window)hWnd, &attributes))
		return 0;
	XRaiseWindow(display(), (Window)hWnd);
	if (attributes.map_state == IsViewable)
		XSetInputFocus(display(), (Window)hWnd, RevertToParent, CurrentTime);
	XSync(display(), False);
	return 1;
}
