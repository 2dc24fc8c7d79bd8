/* Stand-in for the Win32 calls of DEMAT_REPORT's NativeMethods (kernel32 global atoms, user32
 * registered messages, PostMessage and SetForegroundWindow), which cannot be had here; the
 * program's .config maps kernel32 and user32 to it off Windows. It works on the X display the
 * program runs on: the global atoms are kept in a property of the display's root window, so they
 * last as long as the X display session (as Windows atoms last the logon session), registered
 * messages are X atoms, and windows are X windows. */
#include <X11/Xatom.h>
#include <X11/Xlib.h>
#include <string.h>

#define MAXINTATOM 0xC000
#define HWND_BROADCAST 0xffff
#define MAX_ATOMS 256

static Display *display(void)
{
    static Display *d;
    if (d == NULL)
        d = XOpenDisplay(NULL);
    return d;
}

static int ignore_error(Display *d, XErrorEvent *e)
{
    (void)d;
    (void)e;
    return 0;
}

/* The atom table: the names, NUL-terminated one after the other, atom MAXINTATOM + n being the
 * n-th; a deleted atom leaves an empty name, so the others keep their number. Finds name (adding
 * it when add is set and it is missing), or deletes atom when name is NULL. */
static unsigned short atom_table(const char *name, int add, unsigned short atom)
{
    Display *d = display();
    Atom property, type;
    int format, n = 0, i, found = 0, changed = 0;
    unsigned long length = 0, after, position;
    unsigned char *data = NULL;
    const char *entries[MAX_ATOMS];
    if (d == NULL)
        return 0;
    property = XInternAtom(d, "WIN32_GLOBAL_ATOMS", False);
    XGrabServer(d);
    XGetWindowProperty(d, DefaultRootWindow(d), property, 0, 1 << 20, False, XA_STRING,
                       &type, &format, &length, &after, &data);
    for (position = 0; position < length && n < MAX_ATOMS; position += strlen(entries[n++]) + 1)
        entries[n] = (const char *)data + position;
    if (name == NULL) {
        if (atom > MAXINTATOM && atom - MAXINTATOM <= n) {
            entries[atom - MAXINTATOM - 1] = "";
            changed = 1;
        }
    } else {
        for (i = 0; i < n && !found; i++)
            if (strcmp(entries[i], name) == 0)
                found = i + 1;
        for (i = 0; i < n && add && !found; i++)
            if (entries[i][0] == '\0')
                found = i + 1;
        if (add && !found && n < MAX_ATOMS)
            found = ++n;
        if (add && found) {
            entries[found - 1] = name;
            changed = 1;
        }
    }
    if (changed) {
        char table[MAX_ATOMS * 256];
        size_t size = 0;
        for (i = 0; i < n; i++) {
            size_t entry = strlen(entries[i]) + 1;
            if (size + entry > sizeof table)
                break;
            memcpy(table + size, entries[i], entry);
            size += entry;
        }
        XChangeProperty(d, DefaultRootWindow(d), property, XA_STRING, 8, PropModeReplace,
                        (unsigned char *)table, (int)size);
    }
    XUngrabServer(d);
    XSync(d, False);
    if (data != NULL)
        XFree(data);
    return found ? (unsigned short)(MAXINTATOM + found) : 0;
}

unsigned short GlobalFindAtom(const char *name)
{
    return atom_table(name, 0, 0);
}

unsigned short GlobalAddAtom(const char *name)
{
    return atom_table(name, 1, 0);
}

/* 0 on success, as on Windows. */
unsigned short GlobalDeleteAtom(unsigned short atom)
{
    atom_table(NULL, 0, atom);
    return 0;
}

/* The same name gives the same message number in every program on the display. */
int RegisterWindowMessage(const char *name)
{
    Display *d = display();
    return d != NULL ? MAXINTATOM + (int)XInternAtom(d, name, False) : 0;
}

/* Sends the message as an X client message to the window, or to every top-level window for
 * HWND_BROADCAST. */
int PostMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
    Display *d = display();
    XEvent event;
    Window root, parent, *children = NULL;
    unsigned int count = 0, i;
    int (*previous)(Display *, XErrorEvent *);
    if (d == NULL)
        return 0;
    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.format = 32;
    event.xclient.message_type = msg >= MAXINTATOM ? (Atom)(msg - MAXINTATOM) : (Atom)msg;
    event.xclient.data.l[0] = (long)(size_t)wparam;
    event.xclient.data.l[1] = (long)(size_t)lparam;
    previous = XSetErrorHandler(ignore_error);
    if ((size_t)hwnd == HWND_BROADCAST)
        XQueryTree(d, DefaultRootWindow(d), &root, &parent, &children, &count);
    for (i = 0; i < ((size_t)hwnd == HWND_BROADCAST ? count : 1); i++) {
        event.xclient.window = children != NULL ? children[i] : (Window)(size_t)hwnd;
        XSendEvent(d, event.xclient.window, False, NoEventMask, &event);
    }
    XSync(d, False);
    XSetErrorHandler(previous);
    if (children != NULL)
        XFree(children);
    return 1;
}

/* Raises the window and gives it the input focus. */
int SetForegroundWindow(void *hwnd)
{
    Display *d = display();
    int (*previous)(Display *, XErrorEvent *);
    if (d == NULL)
        return 0;
    previous = XSetErrorHandler(ignore_error);
    XRaiseWindow(d, (Window)(size_t)hwnd);
    XSetInputFocus(d, (Window)(size_t)hwnd, RevertToParent, CurrentTime);
    XSync(d, False);
    XSetErrorHandler(previous);
    return 1;
}
