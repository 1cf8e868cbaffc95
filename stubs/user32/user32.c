/*
 * Stand-in for the three mouse-hook calls NETabs makes to Windows' user32.dll
 * (SetWindowsHookEx, UnhookWindowsHookEx, CallNextHookEx). This OS has no user32, so the
 * build compiles this file into libuser32.so beside WebQuery.exe, where Mono finds it.
 *
 * Hooks form a chain, newest first, as on Windows. No Windows mouse messages arrive here,
 * so DeliverMouseMessage hands one (message id, the window it is for, screen x, y) to the
 * newest hook with a MOUSEHOOKSTRUCT, the way Windows calls a WH_MOUSE hook; a test or a try
 * uses it to click.
 */
#include <stdint.h>

#define MAX_HOOKS 32

typedef int (*HOOKPROC)(int nCode, intptr_t wParam, intptr_t lParam);

typedef struct {
	int x;
	int y;
} POINT;

typedef struct {
	POINT pt;
	void *hwnd;
	unsigned int wHitTestCode;
	uintptr_t dwExtraInfo;
} MOUSEHOOKSTRUCT;

/* Slot i holds the hook with handle i + 1; a later slot is a newer hook. */
static HOOKPROC hooks[MAX_HOOKS];

int SetWindowsHookEx(int idHook, HOOKPROC lpfn, void *hInstance, int threadId)
{
	int top = MAX_HOOKS;
	while (top > 0 && hooks[top - 1] == 0)
		top--;
	if (top == MAX_HOOKS)
		return 0;
	hooks[top] = lpfn;
	return top + 1;
}

int UnhookWindowsHookEx(int idHook)
{
	if (idHook < 1 || idHook > MAX_HOOKS || hooks[idHook - 1] == 0)
		return 0;
	hooks[idHook - 1] = 0;
	return 1;
}

/* Passes the message to the next older hook after idHook, if there is one. */
int CallNextHookEx(int idHook, int nCode, intptr_t wParam, intptr_t lParam)
{
	for (int i = idHook - 2; i >= 0 && i < MAX_HOOKS; i--) {
		if (hooks[i] != 0)
			return hooks[i](nCode, wParam, lParam);
	}
	return 0;
}

int DeliverMouseMessage(int message, void *hwnd, int x, int y)
{
	MOUSEHOOKSTRUCT mhs = { { x, y }, hwnd, 0, 0 };
	for (int i = MAX_HOOKS - 1; i >= 0; i--) {
		if (hooks[i] != 0)
			return hooks[i](0, message, (intptr_t)&mhs);
	}
	return 0;
}
