/* Stand-in for the user32.dll functions the code base calls (SetParent, EnableWindow), for Mono on
 * X11, where a control's Handle is its X window. Built by build.sh into libuser32.so; the dllmap in
 * ClientMap/ClientMap.dll.config maps user32.dll to it. */
#include <X11/Xlib.h>

static Display *FDisplay;

/* Puts the child window into the parent's top-left corner and shows it; returns the old parent. */
unsigned long SetParent(unsigned long AChild, unsigned long AParent)
{
    Window LRoot, LOld = 0, *LKids = NULL;
    unsigned int LCount;
    if (!FDisplay && !(FDisplay = XOpenDisplay(NULL)))
        return 0;
    if (!XQueryTree(FDisplay, AChild, &LRoot, &LOld, &LKids, &LCount))
        return 0;
    if (LKids)
        XFree(LKids);
    XReparentWindow(FDisplay, AChild, AParent, 0, 0);
    XMapWindow(FDisplay, AChild);
    XSync(FDisplay, False);
    return LOld;
}

/* X windows have no disabled state, and Mono gives its windows input already: nothing was disabled. */
int EnableWindow(unsigned long AWindow, int AEnable)
{
    return 0;
}
