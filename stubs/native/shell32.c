/* Stand-in for shell32.dll's printer folder browsing as SHBrowseForPrinter.PrinterBrowser calls it
 * (SHGetSpecialFolderLocation, SHBrowseForFolder, SHGetPathFromIDList, SHGetMalloc). Mapped with a
 * Mono dllmap in the extension snap-in's .dll.config.
 *
 * The browse window lists the printers this machine's CUPS lists (`lpstat -e`): an xmessage
 * window titled with lpszTitle, one button per printer and Cancel. The item id of a chosen
 * printer names it; strings are UTF-8 (Mono's CharSet.Auto). */
#include <errno.h>
#include <stdio.h>
#include <string.h>
#include <stdint.h>
#include <unistd.h>
#include <sys/wait.h>

#define CSIDL_DESKTOP 0
#define CSIDL_PRINTERS 4
#define MAX_PATH 260
#define MAX_PRINTERS 100
#define E_INVALIDARG ((int)0x80070057)
#define E_NOTIMPL ((int)0x80004001)

typedef struct {
    void *hwndOwner;
    void *pidlRoot;
    char *pszDisplayName;
    const char *lpszTitle;
    unsigned int ulFlags;
    void *lpfn;
    intptr_t lParam;
    int iImage;
} BROWSEINFO;

static char desktop_id[] = "desktop", printers_id[] = "printers";
static char chosen[MAX_PATH];

int SHGetSpecialFolderLocation(void *hwnd, int csidl, void **ppidl)
{
    (void)hwnd;
    *ppidl = csidl == CSIDL_PRINTERS ? printers_id : csidl == CSIDL_DESKTOP ? desktop_id : NULL;
    return *ppidl ? 0 : E_INVALIDARG;
}

/* The shell allocator: none; the caller's frees then fail, which it ignores (ids are static). */
int SHGetMalloc(void **ppMalloc)
{
    if (ppMalloc)
        *ppMalloc = NULL;
    return E_NOTIMPL;
}

void *SHBrowseForFolder(BROWSEINFO *bi)
{
    static char names[MAX_PRINTERS][MAX_PATH];
    char buttons[MAX_PRINTERS * (MAX_PATH + 1) + 16] = "", line[MAX_PATH];
    int count = 0, status;
    FILE *p = popen("lpstat -e 2>/dev/null", "r");
    if (bi->pszDisplayName)  /* the caller reads it even after Cancel */
        *bi->pszDisplayName = 0;
    while (p && count < MAX_PRINTERS && fgets(line, sizeof line, p)) {
        line[strcspn(line, "\r\n")] = 0;
        if (!*line || strpbrk(line, ",:"))  /* xmessage's -buttons separators */
            continue;
        strcpy(names[count++], line);
        strcat(strcat(buttons, line), ",");
    }
    if (p)
        pclose(p);
    strcat(buttons, "Cancel:1");
    const char *title = bi->lpszTitle && *bi->lpszTitle ? bi->lpszTitle : "Printers";
    pid_t pid = fork();
    if (pid == 0) {
        /* buttons are numbered from 1 and exit with 100 + number */
        execlp("xmessage", "xmessage", "-title", title, "-center", "-buttons", buttons,
               count ? title : "No printers", (char *)NULL);
        _exit(127);
    }
    if (pid < 0)
        return NULL;
    while (waitpid(pid, &status, 0) < 0)
        if (errno != EINTR)
            return NULL;
    if (!WIFEXITED(status))
        return NULL;
    int choice = WEXITSTATUS(status) - 101;
    if (choice < 0 || choice >= count)
        return NULL;
    snprintf(chosen, sizeof chosen, "%s", names[choice]);
    if (bi->pszDisplayName)
        snprintf(bi->pszDisplayName, MAX_PATH, "%s", chosen);
    return chosen;
}

/* Only a chosen printer's id has a path: its name. */
int SHGetPathFromIDList(const void *pidl, char *pszPath)
{
    if (!pszPath)
        return 0;
    *pszPath = 0;
    if (pidl != chosen || !*chosen)
        return 0;
    snprintf(pszPath, MAX_PATH, "%s", chosen);
    return 1;
}
