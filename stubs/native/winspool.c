/* Stand-in for winspool.drv's DeviceCapabilitiesA (printer bins and media types that
 * AdvPrinterBrowser reads). Mapped with a Mono dllmap in the extension snap-in's .dll.config.
 *
 * It answers for the printers this machine lists (the CUPS client's `lpstat -e`): the bins are
 * the *InputSlot entries and the media types the *MediaType entries of the printer's PPD
 * ($CUPS_SERVERROOT/ppd/<printer>.ppd, default /etc/cups). Bin and media type numbers are
 * driver-defined ones (DMBIN_USER / DMMEDIA_USER + position); names are the PPD's texts in
 * fixed slots (24 bytes for bins, 64 for media types). An unknown printer gives -1. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define DC_BINS 6
#define DC_BINNAMES 12
#define DC_MEDIATYPENAMES 34
#define DC_MEDIATYPES 35
#define DM_USER 256

static int printer_listed(const char *device)
{
    char line[512];
    int found = 0;
    FILE *p = popen("lpstat -e 2>/dev/null", "r");
    if (!p)
        return 0;
    while (fgets(line, sizeof line, p)) {
        line[strcspn(line, "\r\n")] = 0;
        if (strcmp(line, device) == 0)
            found = 1;
    }
    pclose(p);
    return found;
}

/* Counts the PPD's entries for keyword (e.g. "*InputSlot "), writing numbers and/or names. */
static int ppd_entries(const char *device, const char *keyword, unsigned short *numbers, char *names, int slot)
{
    char path[1024], line[1024];
    const char *root = getenv("CUPS_SERVERROOT");
    int count = 0;
    snprintf(path, sizeof path, "%s/ppd/%s.ppd", root && *root ? root : "/etc/cups", device);
    FILE *f = fopen(path, "r");
    if (!f)
        return 0;
    while (fgets(line, sizeof line, f)) {
        if (strncmp(line, keyword, strlen(keyword)) != 0)
            continue;
        char *option = line + strlen(keyword);
        char *end = strchr(option, ':');
        if (!end)
            continue;
        *end = 0;
        char *text = strchr(option, '/');
        text = text ? text + 1 : option;
        if (numbers)
            numbers[count] = (unsigned short)(DM_USER + count);
        if (names) {
            memset(names + count * slot, 0, slot);
            strncpy(names + count * slot, text, slot - 1);
        }
        count++;
    }
    fclose(f);
    return count;
}

int DeviceCapabilitiesA(const char *device, const char *port, unsigned short capability, void *output, void *devmode)
{
    (void)port;
    (void)devmode;
    if (!device || !printer_listed(device))
        return -1;
    switch (capability) {
    case DC_BINS:
        return ppd_entries(device, "*InputSlot ", output, NULL, 0);
    case DC_BINNAMES:
        return ppd_entries(device, "*InputSlot ", NULL, output, 24);
    case DC_MEDIATYPES: {  /* DWORD ids, unlike the WORD ids of DC_BINS */
        int n = ppd_entries(device, "*MediaType ", NULL, NULL, 0);
        for (int i = 0; output && i < n; i++)
            ((unsigned int *)output)[i] = DM_USER + i;
        return n;
    }
    case DC_MEDIATYPENAMES:
        return ppd_entries(device, "*MediaType ", NULL, output, 64);
    default:
        return -1;
    }
}
