/*
 * Stand-in for Windows' user32.dll under Mono: built into libuser32.so beside the assemblies, where
 * Mono finds it for [DllImport("user32.dll")]. Only the functions the programs call. Where Xlib can do
 * the work it is real: GetSystemMetrics answers the X display's size, FindWindow finds a window by its
 * title (a form's title is its X window's name under Mono), PostMessage(WM_CLOSE) sends that window
 * WM_DELETE_WINDOW, GetDCEx gives a libgdiplus graphics on the window made on Mono's own X display
 * (System.Drawing's GDIPlus.Display, read through the Mono runtime), so BorderPanel draws its frame in
 * order with Mono's painting, and ReleaseDC deletes it; hooks, display settings and the taskbar do
 * nothing and report success.
 */
#include <dlfcn.h>
#include <stddef.h>
#include <string.h>

typedef void *(*XOpenDisplayFn)(const char *);
typedef int (*XDisplayDimFn)(void *, int);
typedef int (*XDefaultScreenFn)(void *);
typedef unsigned long (*XDefaultRootWindowFn)(void *);
typedef int (*XQueryTreeFn)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned int *);
typedef int (*XFetchNameFn)(void *, unsigned long, char **);
typedef int (*XFreeFn)(void *);
typedef unsigned long (*XInternAtomFn)(void *, const char *, int);
typedef int (*XSendEventFn)(void *, unsigned long, int, long, void *);
typedef int (*XFlushFn)(void *);
typedef void *(*MonoLookupFn)(void *, const char *);
typedef void *(*MonoClassFromNameFn)(void *, const char *, const char *);
typedef void *(*MonoVTableFn)(void *, void *);
typedef void (*MonoStaticGetFn)(void *, void *, void *);
typedef int (*GdipFromDrawableFn)(unsigned long, void *, void **);
typedef int (*GdipDeleteFn)(void *);

#define SM_CXSCREEN 0
#define SM_CYSCREEN 1
#define WM_CLOSE 0x0010
#define CLIENT_MESSAGE 33

static void *x11;
static void *display;
static void *gdiplus;

/* The X display, opened once; NULL without one. */
static void *Display(void)
{
    if (display == NULL) {
        x11 = x11 ? x11 : dlopen("libX11.so.6", RTLD_LAZY);
        XOpenDisplayFn open = x11 ? (XOpenDisplayFn)dlsym(x11, "XOpenDisplay") : NULL;
        display = open ? open(NULL) : NULL;
    }
    return display;
}

int GetSystemMetrics(int which)
{
    if ((which != SM_CXSCREEN && which != SM_CYSCREEN) || Display() == NULL)
        return 0;
    int screen = ((XDefaultScreenFn)dlsym(x11, "XDefaultScreen"))(display);
    return ((XDisplayDimFn)dlsym(x11, which == SM_CXSCREEN ? "XDisplayWidth" : "XDisplayHeight"))(display, screen);
}

/* The first window under (and including) window whose name is name, or 0. */
static unsigned long FindByName(unsigned long window, const char *name)
{
    char *title = NULL;
    unsigned long root, parent, *children = NULL, found = 0;
    unsigned int count = 0, i;
    if (((XFetchNameFn)dlsym(x11, "XFetchName"))(display, window, &title) && title != NULL) {
        found = strcmp(title, name) == 0 ? window : 0;
        ((XFreeFn)dlsym(x11, "XFree"))(title);
    }
    if (found == 0 && ((XQueryTreeFn)dlsym(x11, "XQueryTree"))(display, window, &root, &parent, &children, &count)) {
        for (i = 0; i < count && found == 0; i++)
            found = FindByName(children[i], name);
        if (children != NULL)
            ((XFreeFn)dlsym(x11, "XFree"))(children);
    }
    return found;
}

void *FindWindow(const char *className, const char *windowName)
{
    if (windowName == NULL || Display() == NULL)
        return NULL;
    return (void *)FindByName(((XDefaultRootWindowFn)dlsym(x11, "XDefaultRootWindow"))(display), windowName);
}

int PostMessage(void *hwnd, int msg, void *wParam, void *lParam)
{
    union {
        struct {
            int type;
            unsigned long serial;
            int send_event;
            void *display;
            unsigned long window;
            unsigned long message_type;
            int format;
            long data[5];
        } message;
        long pad[24];
    } event;
    XInternAtomFn atom;
    if (msg != WM_CLOSE || hwnd == NULL || Display() == NULL)
        return 0;
    atom = (XInternAtomFn)dlsym(x11, "XInternAtom");
    memset(&event, 0, sizeof event);
    event.message.type = CLIENT_MESSAGE;
    event.message.window = (unsigned long)hwnd;
    event.message.message_type = atom(display, "WM_PROTOCOLS", 0);
    event.message.format = 32;
    event.message.data[0] = (long)atom(display, "WM_DELETE_WINDOW", 0);
    if (!((XSendEventFn)dlsym(x11, "XSendEvent"))(display, (unsigned long)hwnd, 0, 0, &event))
        return 0;
    ((XFlushFn)dlsym(x11, "XFlush"))(display);
    return 1;
}

/* A graphics on hwnd made on the X display Mono's forms paint with (GDIPlus.Display), or NULL. */
void *GetDCEx(void *hwnd, void *clip, unsigned int flags)
{
    void *mono = dlopen(NULL, RTLD_LAZY);
    void *(*imageLoaded)(const char *) = mono ? (void *(*)(const char *))dlsym(mono, "mono_image_loaded") : NULL;
    void *(*domain)(void) = mono ? (void *(*)(void))dlsym(mono, "mono_domain_get") : NULL;
    void *image, *class, *field, *vtable, *monoDisplay = NULL, *graphics = NULL;
    GdipFromDrawableFn create;
    gdiplus = gdiplus ? gdiplus : dlopen("libgdiplus.so.0", RTLD_LAZY);
    create = gdiplus ? (GdipFromDrawableFn)dlsym(gdiplus, "GdipCreateFromXDrawable_linux") : NULL;
    if (hwnd == NULL || create == NULL || imageLoaded == NULL || domain == NULL
        || (image = imageLoaded("System.Drawing")) == NULL
        || (class = ((MonoClassFromNameFn)dlsym(mono, "mono_class_from_name"))(image, "System.Drawing", "GDIPlus")) == NULL
        || (field = ((MonoLookupFn)dlsym(mono, "mono_class_get_field_from_name"))(class, "Display")) == NULL
        || (vtable = ((MonoVTableFn)dlsym(mono, "mono_class_vtable"))(domain(), class)) == NULL)
        return NULL;
    ((MonoStaticGetFn)dlsym(mono, "mono_field_static_get_value"))(vtable, field, &monoDisplay);
    if (monoDisplay == NULL || create((unsigned long)hwnd, monoDisplay, &graphics) != 0)
        return NULL;
    return graphics;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    GdipDeleteFn release = gdiplus ? (GdipDeleteFn)dlsym(gdiplus, "GdipDeleteGraphics") : NULL;
    return hdc != NULL && release != NULL && release(hdc) == 0;
}

int ShowWindow(void *hwnd, int cmd) { return 0; }
int SystemParametersInfoW(int action, int param, void *pv, int winIni) { return 1; }
void *SetWindowsHookEx(int id, void *proc, void *module, int thread) { return (void *)1; }
void *CallNextHookEx(void *hook, int code, void *wParam, void *lParam) { return NULL; }
int EnumDisplaySettings(const char *device, int mode, void *devMode) { return 1; }
int ChangeDisplaySettings(void *devMode, int flags) { return 0; }
