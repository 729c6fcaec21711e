/* Stand-in for the VLC player: a native program named vlc, so that
 * GetProcessesByName("vlc") finds it. Prints its arguments, shows the controller
 * window "VLC media player" and the video window "VLC (XVideo output)", and stays
 * until it is ended. */
#include <stdio.h>
#include <X11/Xlib.h>

static void show(Display *d, const char *title, int x)
{
	Window w = XCreateSimpleWindow(d, DefaultRootWindow(d), x, 10, 200, 150, 1, 0, 0xffffff);
	XStoreName(d, w, title);
	XMapWindow(d, w);
}

int main(int argc, char **argv)
{
	Display *d;
	XEvent event;
	int i;
	for (i = 1; i < argc; i++)
		printf("%s\n", argv[i]);
	fflush(stdout);
	if (!(d = XOpenDisplay(NULL)))
		return 1;
	show(d, "VLC media player", 10);
	show(d, "VLC (XVideo output)", 220);
	for (;;)
		XNextEvent(d, &event);
}
