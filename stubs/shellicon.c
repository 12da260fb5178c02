/*
 * Stand-in for the icon calls of shell32.dll that PiyoExt.Win32.IconOperation
 * imports: SHGetFileInfo, ExtractIconEx and the shell's pick-icon dialog
 * (ordinal 62, exported under the symbol name "#62"). The Windows shell is
 * the host here and the program's icon art is missing, so every icon is a
 * blank placeholder: a libgdiplus image, which is what an HICON is under
 * Mono's System.Drawing. Mono loads it as libshell32.so from the folder of
 * PiyoExt.exe; user32's DestroyIcon (user32.c) frees the handles.
 */
#include <stddef.h>
#include <stdint.h>

#define SHGFI_ICON 0x100
#define PixelFormat32bppARGB 0x26200A
#define ICON_SIZE 32

int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, uint8_t *scan0, void **bitmap);
int GdipCreateHICONFromBitmap(void *bitmap, void **hicon);
int GdipDisposeImage(void *image);

typedef struct {
	void *hIcon;
	int iIcon;
	unsigned int dwAttributes;
	char szDisplayName[260];
	char szTypeName[80];
} SHFILEINFO;

/* A new blank icon handle, or NULL. */
static void *blank_icon(void)
{
	void *bitmap = NULL, *icon = NULL;

	if (GdipCreateBitmapFromScan0(ICON_SIZE, ICON_SIZE, 0, PixelFormat32bppARGB, NULL, &bitmap) != 0)
		return NULL;
	if (GdipCreateHICONFromBitmap(bitmap, &icon) != 0)
		icon = NULL;
	GdipDisposeImage(bitmap);
	return icon;
}

intptr_t SHGetFileInfo(const char *pszPath, unsigned int dwFileAttributes, SHFILEINFO *psfi,
	unsigned int cbFileInfo, unsigned int uFlags)
{
	(void)pszPath;
	(void)dwFileAttributes;
	if (psfi == NULL || cbFileInfo < sizeof(SHFILEINFO) || !(uFlags & SHGFI_ICON))
		return 0;
	psfi->hIcon = blank_icon();
	psfi->iIcon = 0;
	return psfi->hIcon != NULL;
}

/* Fills each array that is given with nIcons handles; returns how many. */
unsigned int ExtractIconEx(const char *szFileName, int nIconIndex,
	void **phiconLarge, void **phiconSmall, unsigned int nIcons)
{
	unsigned int i;

	(void)szFileName;
	(void)nIconIndex;
	for (i = 0; i < nIcons; i++) {
		if (phiconLarge != NULL)
			phiconLarge[i] = blank_icon();
		if (phiconSmall != NULL)
			phiconSmall[i] = blank_icon();
	}
	return nIcons;
}

/* Exported as "#62" (see Makefile). The dialog can't be shown here: it answers
 * OK and leaves the path and index as they are. */
int pick_icon_dialog(void *hWnd, uint16_t *lpszFileName, int dwBufSize, int *iconIndex)
{
	(void)hWnd;
	(void)lpszFileName;
	(void)dwBufSize;
	(void)iconIndex;
	return 1;
}
