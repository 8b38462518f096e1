/*
 * Stand-in for Windows' user32.dll under Mono: built into libuser32.so beside the assemblies, where
 * Mono finds it for [DllImport("user32.dll")]. Only the functions the programs call, each doing the
 * plain thing: GetSystemMetrics answers the X display's size, window lookups and device contexts
 * answer 0, hooks and display settings do nothing and report success.
 */
#include <dlfcn.h>
#include <stddef.h>

typedef void *(*XOpenDisplayFn)(const char *);
typedef int (*XDisplayDimFn)(void *, int);
typedef int (*XDefaultScreenFn)(void *);
typedef int (*XCloseDisplayFn)(void *);

#define SM_CXSCREEN 0
#define SM_CYSCREEN 1

int GetSystemMetrics(int which)
{
    static int width, height;
    if (which != SM_CXSCREEN && which != SM_CYSCREEN)
        return 0;
    if (width == 0) {
        void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
        if (x11 != NULL) {
            XOpenDisplayFn open = (XOpenDisplayFn)dlsym(x11, "XOpenDisplay");
            XDefaultScreenFn screen = (XDefaultScreenFn)dlsym(x11, "XDefaultScreen");
            XDisplayDimFn w = (XDisplayDimFn)dlsym(x11, "XDisplayWidth");
            XDisplayDimFn h = (XDisplayDimFn)dlsym(x11, "XDisplayHeight");
            XCloseDisplayFn close = (XCloseDisplayFn)dlsym(x11, "XCloseDisplay");
            void *display = open ? open(NULL) : NULL;
            if (display != NULL) {
                int s = screen(display);
                width = w(display, s);
                height = h(display, s);
                close(display);
            }
        }
    }
    return which == SM_CXSCREEN ? width : height;
}

void *GetDCEx(void *hwnd, void *clip, unsigned int flags) { return NULL; }
int ReleaseDC(void *hwnd, void *hdc) { return 1; }
void *FindWindow(const char *className, const char *windowName) { return NULL; }
int PostMessage(void *hwnd, int msg, void *wParam, void *lParam) { return 0; }
int RegisterWindowMessage(const char *name) { return 0xC000; }
int ShowWindow(void *hwnd, int cmd) { return 0; }
int SystemParametersInfoW(int action, int param, void *pv, int winIni) { return 1; }
void *SetWindowsHookEx(int id, void *proc, void *module, int thread) { return (void *)1; }
void *CallNextHookEx(void *hook, int code, void *wParam, void *lParam) { return NULL; }
int EnumDisplaySettings(const char *device, int mode, void *devMode) { return 1; }
int ChangeDisplaySettings(void *devMode, int flags) { return 0; }
