/*
 * Stand-in for Shell32.dll's SHFileOperation, as PiyoExt.OperationAfterExtraction
 * calls it (FO_MOVE). Mono loads it as libShell32.so from the folder of PiyoExt.exe.
 * pFrom and pTo are UTF-16 lists ending in a double null; a last component "*"
 * means every entry of that folder. Each source moves into the pTo folder; a
 * folder that exists there is merged, a file that exists there is replaced only
 * with FOF_NOCONFIRMATION (else it is kept, as after a declined confirmation).
 */
#include <dirent.h>
#include <iconv.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define FO_MOVE 0x0001
#define FOF_NOCONFIRMATION 0x0010
#define ERROR_CANCELLED 1223
#define ERROR_FAILED 1

typedef struct {
	void *hwnd;
	unsigned int wFunc;
	const uint16_t *pFrom;
	const uint16_t *pTo;
	unsigned short fFlags;
	int fAnyOperationsAborted;
	void *hNameMappings;
	const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCTW;

/* Converts one UTF-16 string of the list to UTF-8 with slashes; returns the
 * next string of the list, or NULL at its end. */
static const uint16_t *next_path(const uint16_t *list, char *out, size_t size)
{
	size_t units = 0, in_left, out_left = size - 1;
	char *in, *o = out;
	iconv_t cd;

	if (list == NULL || list[0] == 0)
		return NULL;
	while (list[units])
		units++;
	in = (char *)list;
	in_left = units * 2;
	cd = iconv_open("UTF-8", "UTF-16LE");
	iconv(cd, &in, &in_left, &o, &out_left);
	iconv_close(cd);
	*o = '\0';
	for (o = out; *o; o++)
		if (*o == '\\')
			*o = '/';
	return list + units + 1;
}

static int move_item(const char *src, const char *target, int overwrite, int *declined);

/* Moves every entry of the folder src into the folder dest. */
static int move_entries(const char *src, const char *dest, int overwrite, int *declined)
{
	char from[PATH_MAX], to[PATH_MAX];
	struct dirent *e;
	DIR *d;
	int r = 0;

	if ((d = opendir(src)) == NULL)
		return ERROR_FAILED;
	while (r == 0 && (e = readdir(d)) != NULL) {
		if (strcmp(e->d_name, ".") == 0 || strcmp(e->d_name, "..") == 0)
			continue;
		snprintf(from, sizeof(from), "%s/%s", src, e->d_name);
		snprintf(to, sizeof(to), "%s/%s", dest, e->d_name);
		r = move_item(from, to, overwrite, declined);
	}
	closedir(d);
	return r;
}

/* Moves src to target: merges folders, replaces a file only when allowed. */
static int move_item(const char *src, const char *target, int overwrite, int *declined)
{
	struct stat s, t;
	int r;

	if (lstat(src, &s) != 0)
		return ERROR_FAILED;
	if (lstat(target, &t) != 0)
		return rename(src, target) == 0 ? 0 : ERROR_FAILED;
	if (S_ISDIR(s.st_mode) && S_ISDIR(t.st_mode)) {
		r = move_entries(src, target, overwrite, declined);
		if (r == 0 && !*declined)
			rmdir(src);
		return r;
	}
	if (S_ISDIR(s.st_mode) || S_ISDIR(t.st_mode))
		return ERROR_FAILED;
	if (!overwrite) {
		*declined = 1;
		return 0;
	}
	return rename(src, target) == 0 ? 0 : ERROR_FAILED;
}

/* Moves src into the folder dest; a last component "*" moves every entry of its folder. */
static int move_into(char *src, const char *dest, int overwrite, int *declined)
{
	char *slash = strrchr(src, '/'), to[PATH_MAX];

	if (slash != NULL && strcmp(slash + 1, "*") == 0) {
		*slash = '\0';
		return move_entries(src, dest, overwrite, declined);
	}
	snprintf(to, sizeof(to), "%s/%s", dest, slash != NULL ? slash + 1 : src);
	return move_item(src, to, overwrite, declined);
}

int SHFileOperation(SHFILEOPSTRUCTW *lpFileOp)
{
	char src[PATH_MAX], dest[PATH_MAX];
	const uint16_t *from;
	int declined = 0, r = 0;

	if (lpFileOp == NULL || lpFileOp->wFunc != FO_MOVE
		|| next_path(lpFileOp->pTo, dest, sizeof(dest)) == NULL)
		return ERROR_FAILED;
	for (from = lpFileOp->pFrom; r == 0 && (from = next_path(from, src, sizeof(src))) != NULL; )
		r = move_into(src, dest, (lpFileOp->fFlags & FOF_NOCONFIRMATION) != 0, &declined);
	lpFileOp->fAnyOperationsAborted = declined;
	return r != 0 ? r : declined ? ERROR_CANCELLED : 0;
}
