/* Stand-in for Windows' user32.dll under Mono on Linux, where there is no user32: exports exactly the functions
 * that WinApi (src/Helpers/WinApi.cs) imports, under the names Mono looks up (the W form for the
 * CharSet.Unicode imports). Plain answers, no effect. Built as libuser32.so beside MegaTron.exe:
 *     gcc -shared -fPIC -o libuser32.so stubs/user32/user32.c */
#include <stdint.h>

typedef int BOOL;
typedef void *HANDLE;

/* A stable message id of 0xC000 or more for each name (a hash of the UTF-16 name). */
unsigned int RegisterWindowMessageW(const uint16_t *name)
{
    unsigned int hash = 2166136261u;
    while (name && *name)
    {
        hash = (hash ^ *name++) * 16777619u;
    }
    return 0xC000 + hash % 0x4000;
}

/* Window position, show and foreground calls succeed with no effect. */
BOOL SetWindowPos(HANDLE hWnd, HANDLE after, int x, int y, int cx, int cy, unsigned int flags) { return 1; }
BOOL SetForegroundWindow(HANDLE hWnd) { return 1; }

/* Messages to other windows are not delivered; there are no windows to enumerate. */
BOOL PostMessageW(HANDLE hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam) { return 0; }
intptr_t SendMessageW(HANDLE hWnd, unsigned int msg, intptr_t wParam, void *lParam) { return 0; }
BOOL EnumWindows(void *callback, intptr_t lParam) { return 1; }
unsigned int GetWindowThreadProcessId(HANDLE hWnd, unsigned int *processId)
{
    if (processId)
    {
        *processId = 0;
    }
    return 0;
}

/* A hook gets a handle that is not null; unhooking succeeds; the hook is never called. */
HANDLE SetWindowsHookExW(int idHook, void *proc, HANDLE hMod, unsigned int threadId) { return (HANDLE)1; }
BOOL UnhookWindowsHookEx(HANDLE hook) { return 1; }
intptr_t CallNextHookEx(HANDLE hook, int nCode, intptr_t wParam, intptr_t lParam) { return 0; }

/* No key is pressed. */
short GetAsyncKeyState(int vKey) { return 0; }
