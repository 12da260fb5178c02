/*
 * Stand-in for the archiver DLLs of the common archiver DLL interface that
 * libarchive can read for: Unlha32.dll, UnZip32.dll, Cab32.dll, Unrar32.dll,
 * 7-zip32.dll and Tar32.dll. One source serves all six: each is built with
 * BASE set to the DLL's export base name (Unlha, UnZip, ...) and FAMILIES to
 * the libarchive format families that the DLL reads. The exports match the
 * delegates of Archiver.ArchiverWrapper; the work is done by libarchive.
 */
#include <archive.h>
#include <archive_entry.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define JOIN2(a, b) a##b
#define JOIN(a, b) JOIN2(a, b)

/* Return codes of <Base>() other than 0 (success). */
#define ERROR_COMMAND_LINE 1
#define ERROR_NOT_ARCHIVE 2
#define ERROR_EXTRACT 3

static const int families[] = { FAMILIES };
static int running;

/* Turns backslashes into slashes, in place. */
static char *to_slashes(char *path)
{
	char *p;
	for (p = path; *p; p++)
		if (*p == '\\')
			*p = '/';
	return path;
}

/* Opens file for reading by every format that one of the six DLLs reads, and
 * reads the first header. Returns NULL when the file is no archive of this
 * DLL's own formats. A raw stream counts only with a compression filter
 * (.gz, .bz2, .z). */
static struct archive *open_own(const char *file, struct archive_entry **entry)
{
	struct archive *a = archive_read_new();
	int r, family;
	size_t i;

	archive_read_support_filter_all(a);
	archive_read_support_format_lha(a);
	archive_read_support_format_zip(a);
	archive_read_support_format_cab(a);
	archive_read_support_format_rar(a);
	archive_read_support_format_rar5(a);
	archive_read_support_format_7zip(a);
	archive_read_support_format_tar(a);
	archive_read_support_format_cpio(a);
	archive_read_support_format_ar(a);
	archive_read_support_format_raw(a);
	if (archive_read_open_filename(a, file, 10240) == ARCHIVE_OK) {
		r = archive_read_next_header(a, entry);
		family = archive_format(a) & ARCHIVE_FORMAT_BASE_MASK;
		if (r == ARCHIVE_OK || r == ARCHIVE_WARN)
			for (i = 0; i < sizeof(families) / sizeof(families[0]); i++)
				if (families[i] == family && (family != ARCHIVE_FORMAT_RAW
					|| archive_filter_code(a, 0) != ARCHIVE_FILTER_NONE))
					return a;
	}
	archive_read_free(a);
	return NULL;
}

int JOIN(BASE, CheckArchive)(const char *szFileName, int iMode)
{
	char file[PATH_MAX];
	struct archive_entry *entry;
	struct archive *a;

	(void)iMode;
	if (szFileName == NULL || strlen(szFileName) >= sizeof(file))
		return 0;
	a = open_own(to_slashes(strcpy(file, szFileName)), &entry);
	if (a == NULL)
		return 0;
	archive_read_free(a);
	return 1;
}

/* The version in hundredths: libarchive 3.6.2 gives 306. */
unsigned short JOIN(BASE, GetVersion)(void)
{
	int v = archive_version_number();
	return (unsigned short)(v / 1000000 * 100 + v / 1000 % 1000);
}

int JOIN(BASE, GetRunning)(void)
{
	return running;
}

/* Splits the command line into words; a word in double quotes may hold spaces. */
static int split(char *line, char **words, int max)
{
	int n = 0;
	while (*line && n < max) {
		while (*line == ' ')
			line++;
		if (!*line)
			break;
		if (*line == '"') {
			words[n++] = ++line;
			while (*line && *line != '"')
				line++;
		} else {
			words[n++] = line;
			while (*line && *line != ' ')
				line++;
		}
		if (*line)
			*line++ = '\0';
	}
	return n;
}

/* Copies data of the current entry from a to the disk writer w. */
static int copy_data(struct archive *a, struct archive *w)
{
	const void *buf;
	size_t size;
	la_int64_t offset;
	int r;

	while ((r = archive_read_data_block(a, &buf, &size, &offset)) == ARCHIVE_OK)
		if (archive_write_data_block(w, buf, size, offset) < ARCHIVE_WARN)
			return ARCHIVE_FATAL;
	return r == ARCHIVE_EOF ? ARCHIVE_OK : r;
}

/* Extracts every entry of file into dir (ending in '/'), and appends the
 * path of each to the listing. */
static int extract(const char *file, const char *dir, char **listing, size_t *length)
{
	struct archive_entry *entry;
	struct archive *a = open_own(file, &entry);
	struct archive *w;
	char path[PATH_MAX * 2];
	const char *name, *link;
	char *dot, *grown;
	int r = ARCHIVE_OK;

	if (a == NULL)
		return ERROR_NOT_ARCHIVE;
	w = archive_write_disk_new();
	archive_write_disk_set_options(w, ARCHIVE_EXTRACT_TIME);
	do {
		name = archive_entry_pathname(entry);
		if ((archive_format(a) & ARCHIVE_FORMAT_BASE_MASK) == ARCHIVE_FORMAT_RAW) {
			/* A single compressed file takes the archive's name less its extension. */
			name = strrchr(file, '/') ? strrchr(file, '/') + 1 : file;
			snprintf(path, sizeof(path), "%s%s", dir, name);
			dot = strrchr(path + strlen(dir), '.');
			if (dot != NULL && dot != path + strlen(dir))
				*dot = '\0';
		} else {
			snprintf(path, sizeof(path), "%s%s", dir, name ? name : "");
		}
		archive_entry_set_pathname(entry, path);
		link = archive_entry_hardlink(entry);
		if (link != NULL) {
			char target[PATH_MAX * 2];
			snprintf(target, sizeof(target), "%s%s", dir, link);
			archive_entry_set_hardlink(entry, target);
		}
		if (archive_write_header(w, entry) < ARCHIVE_WARN
			|| copy_data(a, w) < ARCHIVE_WARN
			|| archive_write_finish_entry(w) < ARCHIVE_WARN) {
			r = ARCHIVE_FATAL;
			break;
		}
		grown = realloc(*listing, *length + strlen(path) + 3);
		if (grown == NULL) {
			r = ARCHIVE_FATAL;
			break;
		}
		*listing = grown;
		*length += (size_t)sprintf(*listing + *length, "%s\r\n", path);
	} while ((r = archive_read_next_header(a, &entry)) == ARCHIVE_OK || r == ARCHIVE_WARN);
	archive_write_free(w);
	archive_read_free(a);
	return r == ARCHIVE_EOF ? 0 : ERROR_EXTRACT;
}

/* Runs a command line such as "-x <archive> <dir>\ *": the archive is the
 * word before the output folder, which ends in a backslash. */
int BASE(void *hWnd, const char *szCmdLine, char *szOutput, unsigned int dwSize)
{
	char *line, *words[64], *listing = NULL;
	size_t length = 0;
	int count, i, ret = ERROR_COMMAND_LINE;

	(void)hWnd;
	if (szOutput != NULL && dwSize > 0)
		szOutput[0] = '\0';
	if (szCmdLine == NULL || (line = strdup(szCmdLine)) == NULL)
		return ERROR_COMMAND_LINE;
	running = 1;
	count = split(to_slashes(line), words, 64);
	for (i = 1; i < count; i++) {
		if (words[i][0] != '\0' && words[i][strlen(words[i]) - 1] == '/') {
			ret = extract(words[i - 1], words[i], &listing, &length);
			break;
		}
	}
	if (ret == 0 && listing != NULL && szOutput != NULL && dwSize > 0) {
		if (length >= dwSize)
			length = dwSize - 1;
		memcpy(szOutput, listing, length);
		szOutput[length] = '\0';
	}
	free(listing);
	free(line);
	running = 0;
	return ret;
}
