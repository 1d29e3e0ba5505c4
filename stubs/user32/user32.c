/* Stand-in for the Windows user32.dll functions the suite calls (hotkeys, window activation,
   flashing). There is no Windows window manager here: every call returns at once. */
#include <stdint.h>

int RegisterHotKey(void *hWnd, int id, int modifiers, int vk) { return 1; }
int UnregisterHotKey(void *hWnd, int id) { return 1; }
void *SetForegroundWindow(void *hWnd) { return hWnd; }
int ShowWindowAsync(void *hWnd, int cmdShow) { return 1; }
int64_t FlashWindow(void *hWnd, int bInvert) { return 0; }
void *GetForegroundWindow(void) { return 0; }
