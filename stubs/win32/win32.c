/*
 * Stand-in for the Windows user32.dll and kernel32.dll entry points that the editor declares
 * with [DllImport], for running under Mono on Linux, where those libraries don't exist.
 * PridaLix.exe.config maps user32/kernel32 to this library with <dllmap>.
 *
 * - GetPrivateProfileString / WritePrivateProfileString: real reading and writing of ini files.
 * - RegisterWindowMessage: 0xC000 plus the X atom of the string, the same id in every program
 *   on the display.
 * - FindWindow(null, title): looks the title up among the X11 windows of the display and gives
 *   the handle Mono's form answers to (its client window inside the titled one).
 * - SendMessage / PostMessage: an X ClientMessage that Mono's Windows Forms takes as a posted
 *   message, so it reaches the WndProc of the form whose Handle is hWnd (SendMessage does not wait).
 * - OpenFileMapping / MapViewOfFile / UnmapViewOfFile / CloseHandle: a named mapping is the file
 *   of that name under /dev/shm, made and sized by whoever plays the host; 0 where none exists
 *   (the standalone start). A view maps the file shared, read-only or read/write per the access
 *   asked for.
 * - GetScrollPos, GetDoubleClickTime, GetCursorPos, SetCursorPos, SetFocus: plain answers.
 */
#include <ctype.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>

/* ---- ini files ---- */

static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *buf = malloc(n + 1);
    n = (long)fread(buf, 1, n, f);
    buf[n] = 0;
    fclose(f);
    return buf;
}

/* Windows paths: backslashes become slashes. */
static char *unix_path(const char *path)
{
    char *p = strdup(path);
    for (char *c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

static void trim(char *s)
{
    size_t n = strlen(s);
    while (n && isspace((unsigned char)s[n - 1]))
        s[--n] = 0;
    size_t i = 0;
    while (isspace((unsigned char)s[i]))
        i++;
    memmove(s, s + i, strlen(s + i) + 1);
}

/* Splits the next line off *pos; returns NULL at the end. */
static char *next_line(char **pos)
{
    if (!*pos || !**pos)
        return NULL;
    char *line = *pos;
    char *nl = strchr(line, '\n');
    if (nl)
    {
        *nl = 0;
        *pos = nl + 1;
    }
    else
        *pos = line + strlen(line);
    size_t n = strlen(line);
    if (n && line[n - 1] == '\r')
        line[n - 1] = 0;
    return line;
}

/* Is this line "[section]"? Gives the name in name (trimmed). */
static int section_of(const char *line, char *name, size_t size)
{
    char tmp[1024];
    snprintf(tmp, sizeof tmp, "%s", line);
    trim(tmp);
    size_t n = strlen(tmp);
    if (n < 2 || tmp[0] != '[' || tmp[n - 1] != ']')
        return 0;
    tmp[n - 1] = 0;
    snprintf(name, size, "%s", tmp + 1);
    trim(name);
    return 1;
}

/* Is this line "key=value"? Gives both trimmed. */
static int entry_of(const char *line, char *key, size_t ksize, char *val, size_t vsize)
{
    const char *eq = strchr(line, '=');
    if (!eq || line[0] == ';')
        return 0;
    snprintf(key, ksize, "%.*s", (int)(eq - line), line);
    trim(key);
    snprintf(val, vsize, "%s", eq + 1);
    trim(val);
    return 1;
}

static int64_t copy_out(char *ret, int size, const char *s)
{
    if (size <= 0)
        return 0;
    int n = (int)strlen(s);
    if (n > size - 1)
        n = size - 1;
    memcpy(ret, s, n);
    ret[n] = 0;
    return n;
}

int64_t GetPrivateProfileString(const char *section, const char *key, const char *def,
                                char *ret, int size, const char *file)
{
    char *path = unix_path(file ? file : "");
    char *text = read_file(path);
    free(path);
    if (text && section && key)
    {
        char name[1024], k[1024], v[4096];
        int in = 0;
        char *pos = text, *line;
        while ((line = next_line(&pos)))
        {
            if (section_of(line, name, sizeof name))
                in = strcasecmp(name, section) == 0;
            else if (in && entry_of(line, k, sizeof k, v, sizeof v) && strcasecmp(k, key) == 0)
            {
                int64_t n = copy_out(ret, size, v);
                free(text);
                return n;
            }
        }
    }
    free(text);
    return copy_out(ret, size, def ? def : "");
}

/* key NULL deletes the section; value NULL deletes the key. */
int64_t WritePrivateProfileString(const char *section, const char *key, const char *value,
                                  const char *file)
{
    if (!section || !file)
        return 0;
    char *path = unix_path(file);
    char *text = read_file(path);
    size_t cap = (text ? strlen(text) : 0) + strlen(section) + (key ? strlen(key) : 0)
                 + (value ? strlen(value) : 0) + 64;
    char *out = calloc(cap, 1);
    char name[1024], k[1024], v[4096];
    int in = 0, done = !key || !value;
    char *pos = text, *line;
    while ((line = next_line(&pos)))
    {
        if (section_of(line, name, sizeof name))
        {
            if (in && !done)
            {
                sprintf(out + strlen(out), "%s=%s\r\n", key, value);
                done = 1;
            }
            in = strcasecmp(name, section) == 0;
            if (in && !key)
                continue;
        }
        else if (in && !key)
            continue;
        else if (in && entry_of(line, k, sizeof k, v, sizeof v) && strcasecmp(k, key) == 0)
        {
            if (!done)
                sprintf(out + strlen(out), "%s=%s\r\n", key, value);
            done = 1;
            continue;
        }
        sprintf(out + strlen(out), "%s\r\n", line);
    }
    if (!done)
    {
        if (!in)
            sprintf(out + strlen(out), "[%s]\r\n", section);
        sprintf(out + strlen(out), "%s=%s\r\n", key, value);
    }
    FILE *f = fopen(path, "wb");
    int ok = f != NULL;
    if (f)
    {
        fputs(out, f);
        fclose(f);
    }
    free(out);
    free(text);
    free(path);
    return ok;
}

/* ---- window messages ---- */

/* Unicode (UTF-16) string from the marshaller. The id is 0xC000 plus the X atom of the string
   (case aside, as on Windows), so every program on the display gets the same id for it. The
   connection stays open: an X server with no client left resets and forgets its atoms. */
unsigned int RegisterWindowMessage(const uint16_t *name)
{
    static Display *dpy;
    char key[512];
    int n = 0;
    for (; name && name[n] && n < (int)sizeof key - 1; n++)
        key[n] = (char)tolower(name[n]);
    key[n] = 0;
    if (!dpy && !(dpy = XOpenDisplay(NULL)))
        return 0;
    return 0xC000 + (unsigned int)XInternAtom(dpy, key, False);
}

static int g_xerror;

/* A window can go away while the tree is walked (a form of the same process being destroyed), or
   a message can be sent to a window that is gone: the BadWindow that follows is only noted. */
static int ignore_x_error(Display *dpy, XErrorEvent *error)
{
    g_xerror = 1;
    return 0;
}

/* A ClientMessage of the atom Mono's Windows Forms (XplatUIX11) takes as a posted message, with
   {hWnd, msg, wParam, lParam}; it goes into the WndProc of the form whose Handle is hWnd. The
   ints travel as 32 bits and come out sign-extended, as the same int values. XCloseDisplay
   waits until the server has queued the event, so messages arrive in the order they were sent. */
static int post(void *hwnd, int msg, int wparam, int lparam)
{
    Display *dpy = XOpenDisplay(NULL);
    if (!dpy)
        return 0;
    XEvent event;
    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)(uintptr_t)hwnd;
    event.xclient.message_type = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = (long)(uintptr_t)hwnd;
    event.xclient.data.l[1] = msg;
    event.xclient.data.l[2] = wparam;
    event.xclient.data.l[3] = lparam;
    int (*previous)(Display *, XErrorEvent *) = XSetErrorHandler(ignore_x_error);
    g_xerror = 0;
    int ok = XSendEvent(dpy, event.xclient.window, False, 0, &event) != 0;
    XSync(dpy, False);
    ok = ok && !g_xerror;
    XSetErrorHandler(previous);
    XCloseDisplay(dpy);
    return ok;
}

/* Delivered like PostMessage, without waiting for the answer: 0. */
int SendMessage(void *hwnd, int msg, int wparam, int lparam)
{
    post(hwnd, msg, wparam, lparam);
    return 0;
}

int PostMessage(void *hwnd, int msg, int wparam, int lparam) { return post(hwnd, msg, wparam, lparam); }

/* ---- windows of the X11 display ---- */

static Window find_titled(Display *dpy, Window w, const char *title)
{
    char *name = NULL;
    if (XFetchName(dpy, w, &name) && name)
    {
        int same = strcmp(name, title) == 0;
        XFree(name);
        if (same)
            return w;
    }
    XTextProperty prop;
    Atom netName = XInternAtom(dpy, "_NET_WM_NAME", False);
    if (XGetTextProperty(dpy, w, &prop, netName) && prop.value)
    {
        int same = strcmp((char *)prop.value, title) == 0;
        XFree(prop.value);
        if (same)
            return w;
    }
    Window root, parent, *children = NULL;
    unsigned int count = 0;
    Window found = 0;
    if (XQueryTree(dpy, w, &root, &parent, &children, &count))
    {
        for (unsigned int i = 0; i < count && !found; i++)
            found = find_titled(dpy, children[i], title);
        if (children)
            XFree(children);
    }
    return found;
}

/* A Mono form's Handle is its client window, the one child of the X window that carries the
   title; messages for the form are addressed to that child. */
void *FindWindow(const char *className, const char *title)
{
    if (!title)
        return 0;
    Display *dpy = XOpenDisplay(NULL);
    if (!dpy)
        return 0;
    int (*previous)(Display *, XErrorEvent *) = XSetErrorHandler(ignore_x_error);
    Window w = find_titled(dpy, DefaultRootWindow(dpy), title);
    Window root, parent, *children = NULL;
    unsigned int count = 0;
    if (w && XQueryTree(dpy, w, &root, &parent, &children, &count) && count)
        w = children[0];
    if (children)
        XFree(children);
    XSync(dpy, False);
    XSetErrorHandler(previous);
    XCloseDisplay(dpy);
    return (void *)(uintptr_t)w;
}

int GetCursorPos(int *point)
{
    Display *dpy = XOpenDisplay(NULL);
    if (!dpy)
        return 0;
    Window root, child;
    int x, y, wx, wy;
    unsigned int mask;
    int ok = XQueryPointer(dpy, DefaultRootWindow(dpy), &root, &child, &x, &y, &wx, &wy, &mask);
    XCloseDisplay(dpy);
    if (ok)
    {
        point[0] = x;
        point[1] = y;
    }
    return ok;
}

int SetCursorPos(int x, int y)
{
    Display *dpy = XOpenDisplay(NULL);
    if (!dpy)
        return 0;
    XWarpPointer(dpy, None, DefaultRootWindow(dpy), 0, 0, 0, 0, x, y);
    XCloseDisplay(dpy);
    return 1;
}

/* Mono's list views draw their own scroll bars; the native position is 0. */
int GetScrollPos(void *hwnd, int bar) { return 0; }

/* Windows' default double-click time. */
int GetDoubleClickTime(void) { return 500; }

void *SetFocus(void *hwnd) { return 0; }

/* ---- file mappings: a named mapping is the file of that name under /dev/shm, made by the host ---- */

/* The handle is the file's descriptor; 0 where no file of that name exists. FILE_MAP_WRITE (2)
   opens it for reading and writing. */
void *OpenFileMapping(unsigned int access, int inherit, const char *name)
{
    char path[1024];
    if (!name || !*name)
        return 0;
    snprintf(path, sizeof path, "/dev/shm/%s", name);
    int fd = open(path, access & 2 ? O_RDWR : O_RDONLY);
    return fd < 0 ? 0 : (void *)(intptr_t)fd;
}

/* The views mapped below and their lengths, which UnmapViewOfFile needs. */
static struct { void *view; size_t len; } g_views[64];

/* Maps the file shared, so the host sees what is written; bytes 0 maps all of it. */
void *MapViewOfFile(void *mapping, unsigned int access, unsigned int high, unsigned int low,
                    unsigned int bytes)
{
    struct stat st;
    if (!mapping || fstat((int)(intptr_t)mapping, &st) != 0)
        return 0;
    off_t offset = (off_t)high << 32 | low;
    size_t len = bytes ? bytes : st.st_size - offset;
    void *view = mmap(NULL, len, access & 2 ? PROT_READ | PROT_WRITE : PROT_READ, MAP_SHARED,
                      (int)(intptr_t)mapping, offset);
    if (view == MAP_FAILED)
        return 0;
    for (size_t i = 0; i < sizeof g_views / sizeof g_views[0]; i++)
        if (!g_views[i].view) {
            g_views[i].view = view;
            g_views[i].len = len;
            break;
        }
    return view;
}

/* Unmaps a view that MapViewOfFile gave; what was written stays in the file. */
int UnmapViewOfFile(void *view)
{
    for (size_t i = 0; view && i < sizeof g_views / sizeof g_views[0]; i++)
        if (g_views[i].view == view) {
            g_views[i].view = 0;
            return munmap(view, g_views[i].len) == 0;
        }
    return 0;
}

/* Closes what OpenFileMapping opened; its views stay mapped. */
int CloseHandle(void *handle) { return handle && close((int)(intptr_t)handle) == 0; }
