/*
 * Stand-in for user32.dll's DestroyIcon: frees an icon handle made by the
 * shell32 stand-in (shellicon.c), a libgdiplus image under Mono. Mono loads
 * it as libuser32.so from the folder of PiyoExt.exe.
 */
#include <stddef.h>

int GdipDisposeImage(void *image);

int DestroyIcon(void *hIcon)
{
	return hIcon != NULL && GdipDisposeImage(hIcon) == 0;
}
