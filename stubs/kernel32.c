/*
 * Stand-in for the part of Windows' kernel32 that the service calls (Utils.Win32):
 * LoadLibrary, GetProcAddress and FreeLibrary over dlopen/dlsym/dlclose, and
 * GetPrivateProfileString over a plain INI file (a '\' in its path is read as '/').
 * Built as libkernel32.so and found by Mono through LD_LIBRARY_PATH. Not Windows.
 */
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>
#include <ctype.h>

void *LoadLibrary(const unsigned short *name)
{
    char path[1024];
    size_t n = 0;
    while (name[n] != 0 && n < sizeof(path) - 1)
    {
        path[n] = (char)name[n];
        n++;
    }
    path[n] = 0;
    return dlopen(path, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *name)
{
    return module == NULL ? NULL : dlsym(module, name);
}

int FreeLibrary(void *module)
{
    return module != NULL && dlclose(module) == 0;
}

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
    {
        s++;
    }
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
    {
        *--end = 0;
    }
    return s;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def,
                                     char *ret, unsigned int size, const char *file)
{
    char path[1024], line[1024], current[256] = "";
    const char *value = def ? def : "";
    FILE *fp;
    size_t i;

    snprintf(path, sizeof(path), "%s", file);
    for (i = 0; path[i] != 0; i++)
    {
        if (path[i] == '\\')
        {
            path[i] = '/';
        }
    }
    fp = fopen(path, "r");
    while (fp != NULL && fgets(line, sizeof(line), fp) != NULL)
    {
        char *s = trim(line), *eq;
        if (*s == '[')
        {
            char *close = strchr(s, ']');
            if (close != NULL)
            {
                *close = 0;
            }
            snprintf(current, sizeof(current), "%s", trim(s + 1));
        }
        else if ((eq = strchr(s, '=')) != NULL && strcasecmp(current, section) == 0)
        {
            *eq = 0;
            if (strcasecmp(trim(s), key) == 0)
            {
                snprintf(ret, size, "%s", trim(eq + 1));
                fclose(fp);
                return (unsigned int)strlen(ret);
            }
        }
    }
    if (fp != NULL)
    {
        fclose(fp);
    }
    snprintf(ret, size, "%s", value);
    return (unsigned int)strlen(ret);
}
