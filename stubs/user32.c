/* Stand-in for the one Windows user32.dll call that TypePal makes (Modules/Common/HotKey.cs).
 * Mono finds it as libuser32.dll.so beside TypePal.exe. RegisterHotKey grabs the key on the root
 * window of the X display (also with Caps Lock and Num Lock held) over a connection of its own, and
 * hands that connection to a thread that waits for the key and posts WM_HOTKEY with the id to the
 * window, as a ClientMessage of type _SWF_PostMessageAtom, which Mono's X11 driver takes as a posted
 * message. Mono does not call XInitThreads, so no connection is shared between threads. A key that
 * another client holds ends in an X error on the stand-in's connection: it is ignored and the call
 * answers 0, as Windows does. When the window is destroyed its keys are let go. */
#include <pthread.h>
#include <stdint.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>

#define WM_HOTKEY 0x0312
#define MAX_HOTKEYS 64

typedef struct { Display *display; Window window; int id; volatile int failed; } hotkey;

static hotkey hotkeys[MAX_HOTKEYS];
static XErrorHandler previous_handler;

static int ignore_own_errors(Display *display, XErrorEvent *error)
{
    for (int i = 0; i < MAX_HOTKEYS; i++) {
        if (hotkeys[i].display == display) {
            hotkeys[i].failed = 1;
            return 0;
        }
    }
    return previous_handler ? previous_handler(display, error) : 0;
}

static void *deliver(void *arg)
{
    hotkey *key = arg;
    Atom post = XInternAtom(key->display, "_SWF_PostMessageAtom", False);
    XEvent ev;
    for (;;) {
        XNextEvent(key->display, &ev);
        if (ev.type == DestroyNotify && ev.xdestroywindow.window == key->window)
            break;
        if (ev.type != KeyPress)
            continue;
        XEvent msg = { 0 };
        msg.xclient.type = ClientMessage;
        msg.xclient.window = key->window;
        msg.xclient.message_type = post;
        msg.xclient.format = 32;
        msg.xclient.data.l[0] = (long)key->window;
        msg.xclient.data.l[1] = WM_HOTKEY;
        msg.xclient.data.l[2] = key->id;
        XSendEvent(key->display, key->window, False, NoEventMask, &msg);
        XFlush(key->display);
    }
    XCloseDisplay(key->display);
    key->display = NULL;
    return NULL;
}

int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    hotkey *key = NULL;
    for (int i = 0; i < MAX_HOTKEYS && !key; i++)
        if (!hotkeys[i].display) key = &hotkeys[i];
    Display *display = key ? XOpenDisplay(NULL) : NULL;
    if (!display) return 0;
    if (!previous_handler) previous_handler = XSetErrorHandler(ignore_own_errors);
    key->window = (Window)(uintptr_t)hWnd;
    key->id = id;
    key->failed = 0;
    key->display = display;

    /* MOD_ALT 1, MOD_CONTROL 2, MOD_SHIFT 4, MOD_WIN 8; the letters of Keys are 'A'..'Z'. */
    unsigned int modifiers = (fsModifiers & 1 ? Mod1Mask : 0) | (fsModifiers & 2 ? ControlMask : 0)
        | (fsModifiers & 4 ? ShiftMask : 0) | (fsModifiers & 8 ? Mod4Mask : 0);
    KeySym keysym = vk >= 'A' && vk <= 'Z' ? XK_a + (vk - 'A') : vk;
    KeyCode keycode = XKeysymToKeycode(display, keysym);
    unsigned int locks[] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };
    Window root = DefaultRootWindow(display);
    XSelectInput(display, key->window, StructureNotifyMask);
    for (int i = 0; i < 4 && keycode; i++)
        XGrabKey(display, keycode, modifiers | locks[i], root, False, GrabModeAsync, GrabModeAsync);
    XSync(display, False);

    pthread_t thread;
    if (!keycode || key->failed || pthread_create(&thread, NULL, deliver, key) != 0) {
        XCloseDisplay(display);
        key->display = NULL;
        return 0;
    }
    pthread_detach(thread);
    return 1;
}
