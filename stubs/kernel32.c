/*
 * Stand-in for kernel32.dll (LoadLibrary, GetProcAddress, FreeLibrary), as
 * Archiver.ArchiverWrapper declares them, over dlopen/dlsym/dlclose.
 * Mono loads it as libkernel32.so from the folder of PiyoExt.exe.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <limits.h>
#include <stdio.h>
#include <string.h>

/* Like Windows, a bare DLL name is looked for in the program's own folder
 * (the folder that holds this stand-in) first. Returns 0 on failure. */
void *LoadLibrary(const char *lpFileName)
{
	char name[PATH_MAX], path[PATH_MAX];
	Dl_info self;
	void *module = NULL;
	char *p;

	if (lpFileName == NULL || strlen(lpFileName) >= sizeof(name)) {
		errno = EINVAL;
		return NULL;
	}
	strcpy(name, lpFileName);
	for (p = name; *p; p++)
		if (*p == '\\')
			*p = '/';

	if (strchr(name, '/') == NULL && dladdr((void *)LoadLibrary, &self) && self.dli_fname) {
		snprintf(path, sizeof(path), "%s", self.dli_fname);
		p = strrchr(path, '/');
		if (p != NULL && (size_t)(p + 1 - path) + strlen(name) < sizeof(path)) {
			strcpy(p + 1, name);
			module = dlopen(path, RTLD_NOW | RTLD_LOCAL);
		}
	}
	if (module == NULL)
		module = dlopen(name, RTLD_NOW | RTLD_LOCAL);
	if (module == NULL)
		errno = ENOENT;
	return module;
}

void *GetProcAddress(void *hModule, const char *lpProcName)
{
	if (hModule == NULL || lpProcName == NULL)
		return NULL;
	return dlsym(hModule, lpProcName);
}

int FreeLibrary(void *hModule)
{
	return hModule != NULL && dlclose(hModule) == 0;
}
