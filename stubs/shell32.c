/*
 * Stand-in for the Windows shell (shell32.dll), which these machines lack. It holds only the three
 * functions ShellInterop imports. Instead of opening a folder window it prints, on standard
 * output, the folder it would open and the item it would select. Build it with
 *   gcc -shared -fPIC -o stubs/libshell32.so stubs/shell32.c
 * and put stubs/ on LD_LIBRARY_PATH, where Mono finds it for [DllImport("shell32.dll")].
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* The item ID list is a copy of the UTF-8 path. */
void *ILCreateFromPathW(const char *path)
{
    return path == NULL ? NULL : strdup(path);
}

int SHOpenFolderAndSelectItems(void *pidlFolder, int cidl, void *apidl, int dwFlags)
{
    const char *path = pidlFolder;
    const char *slash;

    if (path == NULL)
        return 1;
    slash = strrchr(path, '/');
    if (slash == NULL)
        printf("open folder: .\nselect: %s\n", path);
    else
        printf("open folder: %.*s\nselect: %s\n", (int)(slash == path ? 1 : slash - path), path, slash + 1);
    fflush(stdout);
    return 0;
}

void ILFree(void *pidlList)
{
    free(pidlList);
}
