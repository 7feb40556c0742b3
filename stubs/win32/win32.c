/*
 * Stands in for the Windows user32.dll and imm32.dll calls that the managed code makes through P/Invoke
 * (DralaLin.Text's SyntaxTextBox and Win32Printing, SyntaxEditor's CaretNativeMethods), so that they run
 * under Mono on Linux. Each calling assembly maps the DLLs to this library with a <dllmap> in its .dll.config.
 * It keeps scroll positions per window and bar, maps virtual keys to characters (US keyboard layout),
 * and answers the other calls plainly; it renders nothing. Built with gcc by win32.targets.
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

int32_t LockWindowUpdate(intptr_t hwnd)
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

#define MAPVK_VK_TO_CHAR 2

/* MAPVK_VK_TO_CHAR gives the unshifted character of a virtual key (letters in upper case), 0 when it has none;
   the other translations are not kept and give 0. */
uint32_t MapVirtualKeyW(uint32_t code, uint32_t map_type)
{
	static const char oem[] = ";=,-./`";		/* VK_OEM_1 (0xBA) .. VK_OEM_3 (0xC0) */
	static const char oem_brackets[] = "[\\]'";	/* VK_OEM_4 (0xDB) .. VK_OEM_7 (0xDE) */

	if (map_type != MAPVK_VK_TO_CHAR)
		return 0;
	if ((code >= '0' && code <= '9') || (code >= 'A' && code <= 'Z'))
		return code;
	if (code >= 0x60 && code <= 0x69)		/* VK_NUMPAD0 .. VK_NUMPAD9 */
		return '0' + (code - 0x60);
	switch (code) {
	case 0x08: case 0x09: case 0x0D: case 0x1B: case 0x20:	/* back, tab, return, escape, space */
		return code;
	case 0x6A: return '*';
	case 0x6B: return '+';
	case 0x6D: return '-';
	case 0x6E: return '.';
	case 0x6F: return '/';
	}
	if (code >= 0xBA && code <= 0xC0)
		return oem[code - 0xBA];
	if (code >= 0xDB && code <= 0xDE)
		return oem_brackets[code - 0xDB];
	return 0;
}

/* imm32: every window has an input context, its own handle; the composition window and font are accepted. */
intptr_t ImmGetContext(intptr_t hwnd)
{
	return hwnd;
}

int32_t ImmReleaseContext(intptr_t hwnd, intptr_t himc)
{
	return 1;
}

int32_t ImmSetCompositionWindow(intptr_t himc, void *composition_form)
{
	return 1;
}

int32_t ImmSetCompositionFontW(intptr_t himc, void *log_font)
{
	return 1;
}
