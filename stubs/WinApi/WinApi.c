/*
 * Stand-in for the kernel32.dll and gdi32.dll calls of the worker loaders (WorkerLoader, WorkerCleanUp) and of the
 * GDI handle clean-up in the Xpress components, for Linux under Mono. Built by WinApi.proj with the machine's cc into
 * out/libWinApi.so; an assembly maps kernel32.dll and gdi32.dll to it with a <dllmap> in its <assembly>.dll.config.
 * Strings are the 8-bit strings Mono marshals for the default (Ansi) character set.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <limits.h>
#include <link.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

typedef unsigned int UINT;

/* copies src into a buffer of size bytes; returns the length copied, or the size needed when it does not fit */
static UINT copy_out(const char *src, char *buf, UINT size)
{
	size_t n = strlen(src);
	if (buf == NULL || n + 1 > size)
		return (UINT)(n + 1);
	memcpy(buf, src, n + 1);
	return (UINT)n;
}

/* the system library directory */
UINT GetSystemDirectory(char *buf, UINT size)
{
	return copy_out("/usr/lib", buf, size);
}

/* the root of the system */
UINT GetWindowsDirectory(char *buf, UINT size)
{
	return copy_out("/", buf, size);
}

/* there are no short (8.3) names here: the long name of an existing path is the path itself */
UINT GetLongPathName(const char *path, char *buf, UINT size)
{
	struct stat st;
	if (path == NULL || stat(path, &st) != 0)
		return 0;
	return copy_out(path, buf, size);
}

/* the file of the running program (hModule 0) or of a library loaded by LoadLibrary */
UINT GetModuleFileName(void *module, char *buf, UINT size)
{
	char path[PATH_MAX];
	ssize_t n;
	struct link_map *map = NULL;
	if (module == NULL)
	{
		n = readlink("/proc/self/exe", path, sizeof(path) - 1);
		if (n < 0)
			return 0;
		path[n] = 0;
	}
	else if (dlinfo(module, RTLD_DI_LINKMAP, &map) == 0 && map != NULL && map->l_name != NULL)
		snprintf(path, sizeof(path), "%s", map->l_name);
	else
		return 0;
	if (size == 0)
		return 0;
	snprintf(buf, size, "%s", path);
	return (UINT)strlen(buf);
}

static char *trim(char *s)
{
	char *e;
	while (isspace((unsigned char)*s))
		s++;
	e = s + strlen(s);
	while (e > s && isspace((unsigned char)e[-1]))
		*--e = 0;
	return s;
}

/* reads key= of [section] from an ini file; the default when the file, section or key is missing */
UINT GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, UINT size, const char *file)
{
	char line[1024];
	const char *value = def != NULL ? def : "";
	char found[1024];
	int in_section = 0;
	FILE *f;
	if (size == 0)
		return 0;
	f = file != NULL ? fopen(file, "r") : NULL;
	if (f != NULL)
	{
		while (fgets(line, sizeof(line), f) != NULL)
		{
			char *s = trim(line), *eq;
			if (*s == '[')
			{
				char *end = strchr(s, ']');
				if (end != NULL)
					*end = 0;
				in_section = strcasecmp(trim(s + 1), section) == 0;
			}
			else if (in_section && (eq = strchr(s, '=')) != NULL)
			{
				*eq = 0;
				if (strcasecmp(trim(s), key) == 0)
				{
					snprintf(found, sizeof(found), "%s", trim(eq + 1));
					value = found;
					break;
				}
			}
		}
		fclose(f);
	}
	snprintf(buf, size, "%s", value);
	return (UINT)strlen(buf);
}

/* modules loaded here, with their load counts, so that FreeLibrary answers as on Windows once a module is gone */
static struct { void *handle; int count; } modules[64];

void *LoadLibrary(const char *path)
{
	int i, free_slot = -1;
	void *handle = dlopen(path, RTLD_NOW);
	if (handle == NULL)
		return NULL;
	for (i = 0; i < 64; i++)
	{
		if (modules[i].handle == handle)
		{
			modules[i].count++;
			dlclose(handle);
			return handle;
		}
		if (modules[i].handle == NULL && free_slot < 0)
			free_slot = i;
	}
	if (free_slot < 0)
	{
		dlclose(handle);
		return NULL;
	}
	modules[free_slot].handle = handle;
	modules[free_slot].count = 1;
	return handle;
}

int FreeLibrary(void *module)
{
	int i;
	for (i = 0; module != NULL && i < 64; i++)
	{
		if (modules[i].handle == module)
		{
			if (--modules[i].count == 0)
			{
				modules[i].handle = NULL;
				dlclose(module);
			}
			return 1;
		}
	}
	return 0;
}

/* GDI objects handed out under Mono are System.Drawing's own (Font.ToHfont gives the font itself): nothing to free */
int DeleteObject(void *object)
{
	return object != NULL;
}
