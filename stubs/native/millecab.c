/* Stand-in for millecab.dll, the host's configuration library, which cannot be had here.
 * millecab_get_item_string(parametro, tipo, valore) answers the item "valore" of section
 * [parametro] of the INI file named by the setting MILLECAB_CFG, or "" when there is none. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char item[1024];

const char *millecab_get_item_string(const char *parametro, int tipo, const char *valore)
{
    char line[1024];
    int in_section = 0;
    const char *path = getenv("MILLECAB_CFG");
    FILE *f = path ? fopen(path, "r") : NULL;

    (void)tipo;
    item[0] = '\0';
    if (f == NULL)
        return item;
    while (fgets(line, sizeof line, f) != NULL) {
        char *eq;
        line[strcspn(line, "\r\n")] = '\0';
        if (line[0] == '[') {
            char *end = strchr(line, ']');
            if (end != NULL)
                *end = '\0';
            in_section = strcmp(line + 1, parametro) == 0;
            continue;
        }
        eq = strchr(line, '=');
        if (in_section && eq != NULL) {
            *eq = '\0';
            if (strcmp(line, valore) == 0) {
                strncpy(item, eq + 1, sizeof item - 1);
                item[sizeof item - 1] = '\0';
                break;
            }
        }
    }
    fclose(f);
    return item;
}
