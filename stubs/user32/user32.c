/* Stand-in for Windows' user32.dll on Linux, built as libuser32.so.
   Windows are the top-level windows of the X display ($DISPLAY): the title is WM_NAME, the class is
   WM_CLASS's class part, the owning process is _NET_WM_PID; hiding and showing are unmap and map.
   Strings are UTF-16 as on Windows; titles are kept in X as Latin-1. With no display every call answers 0. */
#include <stdint.h>
#include <stdlib.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/Xatom.h>

typedef uint16_t WCHAR;

static Display *display;

static int ignore_errors(Display *d, XErrorEvent *e) { return 0; }

static Display *open_display(void)
{
    if (!display && (display = XOpenDisplay(NULL)))
        XSetErrorHandler(ignore_errors);
    return display;
}

static int pid_of(Window w)
{
    Atom type;
    int format, pid = 0;
    unsigned long count, after;
    unsigned char *data = NULL;
    if (XGetWindowProperty(display, w, XInternAtom(display, "_NET_WM_PID", False), 0, 1, False, XA_CARDINAL,
                           &type, &format, &count, &after, &data) == Success && data && count)
        pid = (int)*(unsigned long *)data;
    if (data) XFree(data);
    return pid;
}

/* Compares a UTF-16 string with a Latin-1 one; a NULL pattern matches anything. */
static int matches(const WCHAR *pattern, const char *text)
{
    if (!pattern) return 1;
    if (!text) text = "";
    for (; *pattern && *text; pattern++, text++)
        if (*pattern != (unsigned char)*text) return 0;
    return !*pattern && !*text;
}

static char *latin1(const WCHAR *text)
{
    size_t n = 0;
    while (text && text[n]) n++;
    char *res = malloc(n + 1);
    for (size_t i = 0; i < n; i++) res[i] = text[i] < 256 ? (char)text[i] : '?';
    res[n] = 0;
    return res;
}

int GetWindowThreadProcessId(Window w, int *process)
{
    if (!open_display()) return 0;
    int pid = pid_of(w);
    if (process) *process = pid;
    return pid;
}

int GetWindowText(Window w, WCHAR *text, int max)
{
    char *name = NULL;
    int n = 0;
    if (max <= 0) return 0;
    if (open_display() && XFetchName(display, w, &name) && name)
    {
        for (; name[n] && n < max - 1; n++) text[n] = (unsigned char)name[n];
        XFree(name);
    }
    text[n] = 0;
    return n;
}

Window FindWindowEx(Window parent, Window after, const WCHAR *class_name, const WCHAR *title)
{
    Window root, up, *children = NULL, found = 0;
    unsigned int count, i = 0;
    if (!open_display() || !XQueryTree(display, parent ? parent : DefaultRootWindow(display), &root, &up, &children, &count))
        return 0;
    if (after)
        while (i < count && children[i++] != after);
    for (; i < count && !found; i++)
    {
        XClassHint hint = { NULL, NULL };
        char *name = NULL;
        XGetClassHint(display, children[i], &hint);
        XFetchName(display, children[i], &name);
        if (matches(class_name, hint.res_class) && matches(title, name))
            found = children[i];
        if (hint.res_name) XFree(hint.res_name);
        if (hint.res_class) XFree(hint.res_class);
        if (name) XFree(name);
    }
    if (children) XFree(children);
    return found;
}

Window FindWindow(const WCHAR *class_name, const WCHAR *title)
{
    return FindWindowEx(0, 0, class_name, title);
}

int IsWindowVisible(Window w)
{
    XWindowAttributes attributes;
    return open_display() && XGetWindowAttributes(display, w, &attributes) && attributes.map_state == IsViewable;
}

/* SW_HIDE (0) unmaps the window, any other command maps it; answers whether it was visible before. */
int ShowWindow(Window w, int command)
{
    int was = IsWindowVisible(w);
    if (!display) return 0;
    if (command == 0) XUnmapWindow(display, w);
    else XMapWindow(display, w);
    XSync(display, False);
    return was;
}

Window CreateWindowEx(int ex_style, const WCHAR *class_name, const WCHAR *title, int style, int x, int y,
                      int width, int height, Window parent, void *menu, void *instance, void *param)
{
    if (!open_display()) return 0;
    Window w = XCreateSimpleWindow(display, DefaultRootWindow(display), x, y, width > 0 ? width : 200,
                                   height > 0 ? height : 100, 0, 0, WhitePixel(display, DefaultScreen(display)));
    char *name = latin1(title), *kind = latin1(class_name);
    XClassHint hint = { kind, kind };
    unsigned long pid = getpid();
    XStoreName(display, w, name);
    XSetClassHint(display, w, &hint);
    XChangeProperty(display, w, XInternAtom(display, "_NET_WM_PID", False), XA_CARDINAL, 32, PropModeReplace,
                    (unsigned char *)&pid, 1);
    XMapWindow(display, w);
    XSync(display, False);
    free(name);
    free(kind);
    return w;
}

int DestroyWindow(Window w)
{
    if (!open_display()) return 0;
    XDestroyWindow(display, w);
    XSync(display, False);
    return 1;
}
