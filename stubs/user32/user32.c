/*
 * Stand-in for Windows' user32.dll (mapped to libuser32.so by a Mono dllmap in the app's config).
 * Written from its callers in Webradio2: CreatePresetList (GetSystemMenu, EnableMenuItem) and
 * MSN (FindWindowExW, SendMessageW with WM_COPYDATA).
 *
 * The system-menu calls only succeed. For MSN this is the plain stand-in of Live Messenger: the
 * one window of class MsnMsgrUIManager exists, and each WM_COPYDATA text sent to it is written as
 * one line (UTF-8, embedded NULs as the two characters \0) to the file named by the environment
 * variable WEBRADIO2_MSN_LOG (appended), else to standard error.
 *
 * Strings are UTF-16 (the C# side declares CharSet.Unicode). COPYDATASTRUCT has the Windows
 * layout: ULONG_PTR dwData, DWORD cbData, PVOID lpData.
 *
 * Build: gcc -shared -fPIC -o libuser32.so user32.c
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <fcntl.h>
#include <unistd.h>

#define WM_COPYDATA 0x004A
#define MESSENGER_WINDOW ((void *)0x4D534E) /* the pseudo handle of the Messenger window */

typedef struct
{
	uintptr_t dwData;
	uint32_t cbData;
	void *lpData;
} COPYDATASTRUCT;

static int system_menu;

void *GetSystemMenu(void *hWnd, int bRevert)
{
	(void)hWnd;
	(void)bRevert;
	return &system_menu;
}

int EnableMenuItem(void *hMenu, int uIDEnableItem, int uEnable)
{
	(void)hMenu;
	(void)uIDEnableItem;
	(void)uEnable;
	return 0; /* was enabled */
}

static int is_messenger_class(const unsigned short *s)
{
	const char *name = "MsnMsgrUIManager";
	if (s == NULL)
		return 0;
	while (*name != '\0')
	{
		if (*s != (unsigned char)*name)
			return 0;
		s++;
		name++;
	}
	return *s == 0;
}

void *FindWindowExW(void *hwndParent, void *hwndChildAfter, const unsigned short *lpszClass, const unsigned short *lpszWindow)
{
	(void)hwndParent;
	(void)lpszWindow;
	if (hwndChildAfter == NULL && is_messenger_class(lpszClass))
		return MESSENGER_WINDOW;
	return NULL;
}

static char *put_utf8(char *p, uint32_t c)
{
	if (c < 0x80)
	{
		*p++ = (char)c;
	}
	else if (c < 0x800)
	{
		*p++ = (char)(0xC0 | (c >> 6));
		*p++ = (char)(0x80 | (c & 0x3F));
	}
	else if (c < 0x10000)
	{
		*p++ = (char)(0xE0 | (c >> 12));
		*p++ = (char)(0x80 | ((c >> 6) & 0x3F));
		*p++ = (char)(0x80 | (c & 0x3F));
	}
	else
	{
		*p++ = (char)(0xF0 | (c >> 18));
		*p++ = (char)(0x80 | ((c >> 12) & 0x3F));
		*p++ = (char)(0x80 | ((c >> 6) & 0x3F));
		*p++ = (char)(0x80 | (c & 0x3F));
	}
	return p;
}

/* Writes the UTF-16 text as one UTF-8 line; trailing NULs (the terminator) are left out. */
static void write_line(const uint16_t *text, size_t count)
{
	const char *path = getenv("WEBRADIO2_MSN_LOG");
	char *line;
	char *p;
	size_t i;
	int fd;

	while (count > 0 && text[count - 1] == 0)
		count--;
	line = malloc(count * 4 + 2);
	if (line == NULL)
		return;
	p = line;
	for (i = 0; i < count; i++)
	{
		uint32_t c = text[i];
		if (c == 0)
		{
			*p++ = '\\';
			*p++ = '0';
		}
		else if (c == '\n' || c == '\r')
		{
			*p++ = '\\';
			*p++ = c == '\n' ? 'n' : 'r';
		}
		else if (c >= 0xD800 && c < 0xDC00 && i + 1 < count && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
		{
			c = 0x10000 + ((c - 0xD800) << 10) + (text[i + 1] - 0xDC00);
			i++;
			p = put_utf8(p, c);
		}
		else if (c >= 0xD800 && c < 0xE000)
		{
			p = put_utf8(p, 0xFFFD); /* a lone surrogate */
		}
		else
		{
			p = put_utf8(p, c);
		}
	}
	*p++ = '\n';

	fd = -1;
	if (path != NULL && path[0] != '\0')
		fd = open(path, O_WRONLY | O_APPEND | O_CREAT, 0644);
	if (fd >= 0)
	{
		(void)!write(fd, line, (size_t)(p - line)); /* one unbuffered write, so lines do not mix */
		close(fd);
	}
	else
	{
		(void)!write(2, line, (size_t)(p - line));
	}
	free(line);
}

intptr_t SendMessageW(void *hWnd, unsigned int Msg, intptr_t wParam, intptr_t lParam)
{
	const COPYDATASTRUCT *cds = (const COPYDATASTRUCT *)lParam;
	(void)wParam;
	if (hWnd != MESSENGER_WINDOW || Msg != WM_COPYDATA || cds == NULL)
		return 0;
	if (cds->lpData == NULL)
		write_line(NULL, 0);
	else
		write_line((const uint16_t *)cds->lpData, cds->cbData / 2);
	return 1;
}
