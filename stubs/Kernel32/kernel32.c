/* Stand-in for the private-profile functions of Windows' Kernel32.dll, which this machine lacks.
 * Built by the build as libKernel32.so; Mono finds it through the dllmap in the config file beside
 * each assembly that imports "Kernel32.dll". It reads a real INI file: [section] lines and
 * key=value lines, names compared without case, blanks around names and values dropped.
 * Strings arrive from Mono as UTF-8. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

/* Copies the value of key in section into out (size bytes); returns 1 when found. */
static int find_value(const char *section, const char *key, const char *file, char *out, size_t size)
{
    char line[4096];
    int in_section = 0, found = 0;
    FILE *f = fopen(file, "r");
    if (f == NULL)
        return 0;
    while (!found && fgets(line, sizeof line, f) != NULL) {
        char *s = trim(line), *eq;
        if (*s == '[') {
            char *close = strchr(s, ']');
            if (close != NULL)
                *close = '\0';
            in_section = strcasecmp(trim(s + 1), section) == 0;
        } else if (in_section && *s != ';' && (eq = strchr(s, '=')) != NULL) {
            *eq = '\0';
            if (strcasecmp(trim(s), key) == 0) {
                snprintf(out, size, "%s", trim(eq + 1));
                found = 1;
            }
        }
    }
    fclose(f);
    return found;
}

int GetPrivateProfileString(const char *app, const char *key, const char *def, char *ret, int size,
                            const char *file)
{
    if (ret == NULL || size <= 0)
        return 0;
    if (app == NULL || key == NULL || !find_value(app, key, file, ret, (size_t)size))
        snprintf(ret, (size_t)size, "%s", def != NULL ? def : "");
    return (int)strlen(ret);
}

int GetPrivateProfileInt(const char *app, const char *key, int def, const char *file)
{
    char value[64];
    if (app == NULL || key == NULL || !find_value(app, key, file, value, sizeof value))
        return def;
    return (int)strtol(value, NULL, 10);
}
