/*
 * Stands in for the Windows user32.dll calls that the managed code makes through P/Invoke
 * (DralaLin.Text's SyntaxTextBox and Win32Printing), so that they run under Mono on Linux.
 * Each calling assembly maps the DLL to this library with a <dllmap> in its .dll.config.
 * It keeps scroll positions per window and bar, and answers the other calls plainly;
 * it renders nothing. Built with gcc by win32.targets.
 */
#include <stdint.h>

#define WM_USER 0x400
#define EM_FORMATRANGE (WM_USER + 65)
#define MAX_SCROLLS 256

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t cpMin, cpMax; } CHARRANGE;
typedef struct { void *hdc, *hdcTarget; RECT rc, rcPage; CHARRANGE chrg; } FORMATRANGE;

/* Scroll positions, one entry per window and bar. */
static struct { intptr_t hwnd; int32_t bar, pos; } scrolls[MAX_SCROLLS];
static int scroll_count;

static int scroll_index(intptr_t hwnd, int32_t bar, int add)
{
	int i;
	for (i = 0; i < scroll_count; i++)
		if (scrolls[i].hwnd == hwnd && scrolls[i].bar == bar)
			return i;
	if (!add)
		return -1;
	if (scroll_count == MAX_SCROLLS)
		i = hwnd % MAX_SCROLLS;
	else
		i = scroll_count++;
	scrolls[i].hwnd = hwnd;
	scrolls[i].bar = bar;
	scrolls[i].pos = 0;
	return i;
}

int32_t GetScrollPos(intptr_t hwnd, int32_t bar)
{
	int i = scroll_index(hwnd, bar, 0);
	return i < 0 ? 0 : scrolls[i].pos;
}

/* Returns the previous position, as user32 does. */
int32_t SetScrollPos(intptr_t hwnd, int32_t bar, int32_t pos, int32_t redraw)
{
	int i = scroll_index(hwnd, bar, 1);
	int32_t old = scrolls[i].pos;
	scrolls[i].pos = pos;
	return old;
}

int32_t PostMessageA(intptr_t hwnd, int32_t msg, int32_t wparam, int32_t lparam)
{
	return 1;
}

int64_t LockWindowUpdate(int64_t hwnd)
{
	return 1;
}

/* EM_FORMATRANGE answers that the whole range was laid out: the index after its last character. */
intptr_t SendMessage(intptr_t hwnd, int32_t msg, intptr_t wparam, intptr_t lparam)
{
	if (msg == EM_FORMATRANGE && lparam != 0)
		return ((FORMATRANGE *)lparam)->chrg.cpMax;
	return 0;
}
