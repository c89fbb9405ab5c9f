/*
 * Stand-in for Windows' user32.dll on Linux, loaded by Mono as libuser32.so in place of the
 * real library. It serves only the functions that Garvibex.Win32.WindowsAPI declares, on the
 * X server that Mono's Windows Forms driver uses. Under that driver a control's handle is the
 * X window of its client area, and the parent of that window is the whole control.
 */
#include <stdint.h>
#include <X11/Xlib.h>

typedef struct { int32_t left, top, right, bottom; } RECT;

/* libgdiplus: a graphics object drawing on an X drawable, which is what Mono's
 * Graphics.FromHdc takes as a device context. */
extern int GdipCreateFromXDrawable_linux(Drawable drawable, Display *display, void **graphics);
extern int GdipDeleteGraphics(void *graphics);

/* Mono's embedding interface, served by the mono program that loads this library. */
extern void *mono_image_loaded(const char *name);
extern void *mono_class_from_name(void *image, const char *name_space, const char *name);
extern void *mono_class_get_field_from_name(void *klass, const char *name);
extern void *mono_class_vtable(void *domain, void *klass);
extern void *mono_domain_get(void);
extern void mono_field_static_get_value(void *vtable, void *field, void *value);

static Display *display;

/* The X connection of Mono's Windows Forms driver, which also serves its System.Drawing.
 * Drawing through it keeps this library's drawing in order with the driver's own, which is
 * still buffered when a window procedure runs. */
static Display *get_display(void)
{
    void *image, *klass, *field;
    if (!display && (image = mono_image_loaded("System.Windows.Forms")) &&
        (klass = mono_class_from_name(image, "System.Windows.Forms", "XplatUIX11")) &&
        (field = mono_class_get_field_from_name(klass, "DisplayHandle")))
        mono_field_static_get_value(mono_class_vtable(mono_domain_get(), klass), field, &display);
    return display;
}

/* The parent of w, or with first set, its first child; 0 where there is none. */
static Window relative(Window w, int first)
{
    Window root, parent = 0, *children = NULL, found;
    unsigned int count = 0;
    if (!w || !get_display() || !XQueryTree(display, w, &root, &parent, &children, &count))
        return 0;
    found = first ? (count ? children[0] : 0) : parent;
    if (children)
        XFree(children);
    return found;
}

int GetWindowRect(intptr_t hWnd, RECT *rect)
{
    Window whole = relative((Window)hWnd, 0), child;
    XWindowAttributes attributes;
    int x, y;
    if (!whole || !XGetWindowAttributes(display, whole, &attributes) ||
        !XTranslateCoordinates(display, whole, attributes.root, 0, 0, &x, &y, &child))
        return 0;
    rect->left = x;
    rect->top = y;
    rect->right = x + attributes.width;
    rect->bottom = y + attributes.height;
    return 1;
}

void *GetWindowDC(intptr_t hWnd)
{
    Window whole = relative((Window)hWnd, 0);
    void *graphics = NULL;
    if (!whole || GdipCreateFromXDrawable_linux(whole, display, &graphics) != 0)
        return NULL;
    return graphics;
}

int ReleaseDC(intptr_t hWnd, void *hDC)
{
    if (!hDC)
        return 0;
    GdipDeleteGraphics(hDC);
    XFlush(display);
    return 1;
}

/* Mono sends WM_MOUSELEAVE by itself, so the request needs nothing more. */
int TrackMouseEvent(void *tme)
{
    return 1;
}

/* The edit child of a combo box: the first X child of the first X child of hDlg. */
intptr_t GetDlgItem(intptr_t hDlg, int id)
{
    return (intptr_t)relative(relative((Window)hDlg, 1), 1);
}

/* Windows' mouse hooks have no counterpart under Mono: a hook is accepted and never called. */
intptr_t SetWindowsHookEx(int idHook, void *proc, intptr_t hMod, int threadId)
{
    return 1;
}

int UnhookWindowsHookEx(intptr_t hook)
{
    return 1;
}

intptr_t CallNextHookEx(intptr_t hook, int code, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

intptr_t SetFocus(intptr_t hWnd)
{
    return 0;
}
