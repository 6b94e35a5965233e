/*
 * Stand-in for the parts of Windows' user32.dll that DesktopTweet calls, for X11.
 * Built into libuser32.so; Mono loads it for "user32.dll" when this folder is on
 * LD_LIBRARY_PATH.
 *
 * RegisterHotKey grabs the combination on the root window. A thread of its own waits for the
 * grabbed key presses and posts WM_HOTKEY to the registering window the way Mono's Windows
 * Forms takes posted messages: a "_SWF_PostMessageAtom" ClientMessage to that window.
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>

#define WM_HOTKEY 0x0312
#define MOD_ALT 0x0001
#define MOD_CONTROL 0x0002
#define MOD_SHIFT 0x0004
#define VK_SNAPSHOT 0x2C
#define MAX_HOTKEYS 64

typedef struct { int left, top, right, bottom; } RECT;

typedef struct {
    int used;
    intptr_t hwnd;
    int id;
    KeyCode keycode;
    unsigned int mods;
} hotkey_t;

static Display *dpy;
static Atom post_atom;
static hotkey_t hotkeys[MAX_HOTKEYS];
static pthread_once_t once = PTHREAD_ONCE_INIT;
static int grab_failed;
static int (*previous_handler)(Display *, XErrorEvent *);

/* NumLock and CapsLock must not stop a hotkey, so each grab is made with and without them. */
static const unsigned int lock_masks[] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };

static int on_x_error(Display *d, XErrorEvent *e)
{
    if (d == dpy) {
        grab_failed = 1;
        return 0;
    }
    return previous_handler ? previous_handler(d, e) : 0;
}

static void post_hotkey(const hotkey_t *hk)
{
    XEvent ev = { 0 };
    ev.xclient.type = ClientMessage;
    ev.xclient.window = (Window)hk->hwnd;
    ev.xclient.message_type = post_atom;
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = hk->hwnd;
    ev.xclient.data.l[1] = WM_HOTKEY;
    ev.xclient.data.l[2] = hk->id;
    ev.xclient.data.l[3] = 0;
    XSendEvent(dpy, (Window)hk->hwnd, False, NoEventMask, &ev);
    XFlush(dpy);
}

static void *listen_keys(void *unused)
{
    struct pollfd p = { ConnectionNumber(dpy), POLLIN, 0 };
    (void)unused;
    for (;;) {
        poll(&p, 1, 100);
        XLockDisplay(dpy);
        while (XPending(dpy)) {
            XEvent ev;
            XNextEvent(dpy, &ev);
            if (ev.type != KeyPress)
                continue;
            unsigned int state = ev.xkey.state & (ShiftMask | ControlMask | Mod1Mask);
            for (int i = 0; i < MAX_HOTKEYS; i++) {
                hotkey_t *hk = &hotkeys[i];
                if (hk->used && hk->keycode == ev.xkey.keycode && hk->mods == state)
                    post_hotkey(hk);
            }
        }
        XUnlockDisplay(dpy);
    }
    return NULL;
}

static void start(void)
{
    pthread_t thread;
    XInitThreads();
    dpy = XOpenDisplay(NULL);
    if (!dpy)
        return;
    post_atom = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
    pthread_create(&thread, NULL, listen_keys, NULL);
}

static KeySym vk_to_keysym(unsigned int vk)
{
    if (vk >= 'A' && vk <= 'Z')
        return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9')
        return XK_0 + (vk - '0');
    if (vk >= 0x70 && vk <= 0x7B)
        return XK_F1 + (vk - 0x70);
    if (vk == VK_SNAPSHOT)
        return XK_Print;
    return NoSymbol;
}

static unsigned int x_modifiers(unsigned int mod)
{
    return ((mod & MOD_ALT) ? Mod1Mask : 0) | ((mod & MOD_CONTROL) ? ControlMask : 0) |
           ((mod & MOD_SHIFT) ? ShiftMask : 0);
}

/* Releases or grabs every lock-mask variant; true when the server refused none. */
static int set_grab(KeyCode keycode, unsigned int mods, int grab)
{
    Window root = DefaultRootWindow(dpy);
    grab_failed = 0;
    previous_handler = XSetErrorHandler(on_x_error);
    for (int i = 0; i < 4; i++) {
        if (grab)
            XGrabKey(dpy, keycode, mods | lock_masks[i], root, False, GrabModeAsync, GrabModeAsync);
        else
            XUngrabKey(dpy, keycode, mods | lock_masks[i], root);
    }
    XSync(dpy, False);
    XSetErrorHandler(previous_handler);
    return !grab_failed;
}

static hotkey_t *find(intptr_t hwnd, int id)
{
    for (int i = 0; i < MAX_HOTKEYS; i++)
        if (hotkeys[i].used && hotkeys[i].hwnd == hwnd && hotkeys[i].id == id)
            return &hotkeys[i];
    return NULL;
}

int UnregisterHotKey(intptr_t hwnd, int id)
{
    pthread_once(&once, start);
    if (!dpy)
        return 0;
    XLockDisplay(dpy);
    hotkey_t *hk = find(hwnd, id);
    if (hk) {
        set_grab(hk->keycode, hk->mods, 0);
        hk->used = 0;
    }
    XUnlockDisplay(dpy);
    return hk != NULL;
}

int RegisterHotKey(intptr_t hwnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    pthread_once(&once, start);
    KeySym sym = vk_to_keysym(vk);
    if (!dpy || sym == NoSymbol)
        return 0;

    XLockDisplay(dpy);
    KeyCode keycode = XKeysymToKeycode(dpy, sym);
    unsigned int mods = x_modifiers(fsModifiers);
    hotkey_t *slot = NULL;
    int ok = keycode != 0 && find(hwnd, id) == NULL;
    for (int i = 0; ok && i < MAX_HOTKEYS; i++) {
        if (hotkeys[i].used && hotkeys[i].keycode == keycode && hotkeys[i].mods == mods)
            ok = 0;                                 /* this process holds it already */
        else if (!hotkeys[i].used && !slot)
            slot = &hotkeys[i];
    }
    ok = ok && slot != NULL;
    if (ok && !set_grab(keycode, mods, 1)) {
        set_grab(keycode, mods, 0);                 /* another X client holds it */
        ok = 0;
    }
    if (ok) {
        slot->hwnd = hwnd;
        slot->id = id;
        slot->keycode = keycode;
        slot->mods = mods;
        slot->used = 1;
    }
    XUnlockDisplay(dpy);
    return ok;
}

/* The top-level window (child of the root) that holds the input focus, or 0. */
intptr_t GetForegroundWindow(void)
{
    pthread_once(&once, start);
    if (!dpy)
        return 0;
    XLockDisplay(dpy);
    Window focus, root, parent, *children;
    unsigned int n;
    int revert;
    XGetInputFocus(dpy, &focus, &revert);
    Window rootWindow = DefaultRootWindow(dpy);
    while (focus != None && focus != PointerRoot && focus != rootWindow) {
        if (!XQueryTree(dpy, focus, &root, &parent, &children, &n)) {
            focus = None;
            break;
        }
        if (children)
            XFree(children);
        if (parent == rootWindow)
            break;
        focus = parent;
    }
    XUnlockDisplay(dpy);
    return (focus == PointerRoot || focus == rootWindow) ? 0 : (intptr_t)focus;
}

int GetWindowRect(intptr_t hwnd, RECT *rect)
{
    pthread_once(&once, start);
    if (!dpy || !hwnd)
        return 0;
    XLockDisplay(dpy);
    Window root, child;
    int x, y;
    unsigned int width, height, border, depth;
    grab_failed = 0;
    previous_handler = XSetErrorHandler(on_x_error);
    int ok = XGetGeometry(dpy, (Window)hwnd, &root, &x, &y, &width, &height, &border, &depth) &&
             XTranslateCoordinates(dpy, (Window)hwnd, root, 0, 0, &x, &y, &child);
    XSync(dpy, False);
    XSetErrorHandler(previous_handler);
    ok = ok && !grab_failed;
    XUnlockDisplay(dpy);
    if (ok) {
        rect->left = x;
        rect->top = y;
        rect->right = x + (int)width;
        rect->bottom = y + (int)height;
    }
    return ok;
}
