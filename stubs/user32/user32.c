/* Stand-in for the two Windows calls the add-in makes through user32.dll (Mono loads libuser32.so
   for it). There is no window manager to ask here: owner windows and the foreground stay as they are. */
#include <stdint.h>

intptr_t SetWindowLong(intptr_t hWnd, int nIndex, int dwNewLong) { return 0; }

int SetForegroundWindow(intptr_t hWnd) { return 1; }
