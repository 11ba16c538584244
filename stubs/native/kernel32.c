/* Stand-in for kernel32.dll's profile (INI file) functions that the project calls:
 * GetPrivateProfileStringW and WritePrivateProfileStringA, doing real INI reads and writes.
 * Mapped with a Mono dllmap in each assembly's .dll.config. Files are read and written as UTF-8;
 * section and key names match without regard to case, as on Windows. */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef uint16_t wchar16;

/* One line of the file, kept as text so that comments and layout survive a write. */
typedef struct { char **lines; int count; } ini_file;

/* Opens a Windows path: '\\' separates folders as '/' does. */
static FILE *open_path(const char *path, const char *mode)
{
    char p[4096];
    snprintf(p, sizeof p, "%s", path);
    for (char *c = p; *c; c++) if (*c == '\\') *c = '/';
    return fopen(p, mode);
}

static void ini_load(ini_file *f, const char *path)
{
    FILE *fp = open_path(path, "rb");
    char buf[8192];
    f->lines = NULL; f->count = 0;
    if (!fp) return;
    while (fgets(buf, sizeof buf, fp)) {
        size_t n = strlen(buf);
        while (n && (buf[n - 1] == '\n' || buf[n - 1] == '\r')) buf[--n] = 0;
        f->lines = realloc(f->lines, sizeof(char *) * (f->count + 1));
        f->lines[f->count++] = strdup(buf);
    }
    fclose(fp);
}

static int ini_save(ini_file *f, const char *path)
{
    FILE *fp = open_path(path, "wb");
    if (!fp) return 0;
    for (int i = 0; i < f->count; i++) fprintf(fp, "%s\r\n", f->lines[i]);
    fclose(fp);
    return 1;
}

static void ini_free(ini_file *f)
{
    for (int i = 0; i < f->count; i++) free(f->lines[i]);
    free(f->lines);
}

/* Trims blanks in place and returns the start. */
static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* The section name of a "[name]" line (copied to out), or 0 when the line is no header. */
static int section_of(const char *line, char *out, size_t size)
{
    char tmp[8192], *t, *end;
    snprintf(tmp, sizeof tmp, "%s", line);
    t = trim(tmp);
    if (*t != '[' || !(end = strchr(t, ']'))) return 0;
    *end = 0;
    snprintf(out, size, "%s", trim(t + 1));
    return 1;
}

/* The key of a "key=value" line (copied to out) and a pointer to its value, or NULL. */
static const char *key_of(const char *line, char *out, size_t size)
{
    char tmp[8192], *eq;
    const char *v = strchr(line, '=');
    if (!v || *line == ';') return NULL;
    snprintf(tmp, sizeof tmp, "%.*s", (int)(v - line), line);
    eq = trim(tmp);
    snprintf(out, size, "%s", eq);
    return v + 1;
}

/* The first line of the section and the line after its last one; -1 when it is missing. */
static int find_section(ini_file *f, const char *section, int *end)
{
    char name[1024];
    for (int i = 0; i < f->count; i++) {
        if (section_of(f->lines[i], name, sizeof name) && !strcasecmp(name, section)) {
            int j = i + 1;
            while (j < f->count && !section_of(f->lines[j], name, sizeof name)) j++;
            *end = j;
            return i;
        }
    }
    return -1;
}

static char *utf16_to_utf8(const wchar16 *s)
{
    size_t n = 0, o = 0;
    char *out;
    if (!s) return NULL;
    while (s[n]) n++;
    out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) out[o++] = c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out = realloc(out, n * 3 + 2); out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
    return out;
}

/* Appends UTF-8 text as UTF-16 to buf (at *pos, at most size units), always room for the end. */
static void put_utf16(wchar16 *buf, int size, int *pos, const char *s)
{
    const unsigned char *p = (const unsigned char *)s;
    while (*p && *pos < size) {
        uint32_t c = *p++;
        if (c >= 0xF0) { c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
        else if (c >= 0xE0) { c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0) { c = ((c & 0x1F) << 6) | (p[0] & 0x3F); p += 1; }
        if (c >= 0x10000) {
            if (*pos + 1 >= size) break;
            c -= 0x10000;
            buf[(*pos)++] = 0xD800 + (c >> 10);
            c = 0xDC00 + (c & 0x3FF);
        }
        buf[(*pos)++] = c;
    }
}

/* With a NULL section: all section names; with a NULL key: all keys of the section; otherwise
 * the key's value (quotes removed) or the default. Names in a list end with '\0' each, and the
 * list with one more. Returns the characters copied, without the final '\0'. */
int GetPrivateProfileStringW(const wchar16 *app, const wchar16 *key, const wchar16 *def,
                             wchar16 *ret, int size, const wchar16 *file)
{
    char *path = utf16_to_utf8(file), *section = utf16_to_utf8(app), *name = utf16_to_utf8(key);
    char *value = NULL, tmp[1024];
    int pos = 0, end, start;
    ini_file f;
    if (!ret || size <= 0) return 0;
    ini_load(&f, path ? path : "");
    if (!section || !name) {
        int room = size > 1 ? size - 1 : 0;
        start = section ? find_section(&f, section, &end) : -1;
        if (!section) end = f.count;
        for (int i = start + 1; (start >= 0 || !section) && i < end && pos < room; i++) {
            if (section ? key_of(f.lines[i], tmp, sizeof tmp) != NULL : section_of(f.lines[i], tmp, sizeof tmp)) {
                put_utf16(ret, room, &pos, tmp);
                if (pos < room) ret[pos++] = 0;
            }
        }
        ret[pos] = 0;
        ini_free(&f); free(path); free(section); free(name);
        return pos;
    }
    start = find_section(&f, section, &end);
    for (int i = start + 1; start >= 0 && i < end; i++) {
        const char *v = key_of(f.lines[i], tmp, sizeof tmp);
        if (v && !strcasecmp(tmp, name)) { value = strdup(v); break; }
    }
    if (value) {
        char *v = trim(value);
        size_t n = strlen(v);
        if (n >= 2 && (v[0] == '"' || v[0] == '\'') && v[n - 1] == v[0]) { v[n - 1] = 0; v++; }
        put_utf16(ret, size - 1, &pos, v);
        free(value);
    } else if (def) {
        char *d = utf16_to_utf8(def);
        put_utf16(ret, size - 1, &pos, trim(d));
        free(d);
    }
    ret[pos] = 0;
    ini_free(&f); free(path); free(section); free(name);
    return pos;
}

/* A NULL key deletes the section, a NULL string deletes the key; otherwise the key is set, the
 * section and the file made as needed. Returns nonzero on success. */
int WritePrivateProfileStringA(const char *app, const char *key, const char *str, const char *file)
{
    ini_file f;
    char tmp[1024], line[8192];
    int end, start, ok;
    if (!app || !file) return 0;
    ini_load(&f, file);
    start = find_section(&f, app, &end);
    if (!key) {
        if (start >= 0) {
            for (int i = start; i < end; i++) free(f.lines[i]);
            memmove(f.lines + start, f.lines + end, sizeof(char *) * (f.count - end));
            f.count -= end - start;
        }
    } else {
        int found = -1;
        for (int i = start + 1; start >= 0 && i < end; i++)
            if (key_of(f.lines[i], tmp, sizeof tmp) && !strcasecmp(tmp, key)) { found = i; break; }
        if (!str) {
            if (found >= 0) {
                free(f.lines[found]);
                memmove(f.lines + found, f.lines + found + 1, sizeof(char *) * (f.count - found - 1));
                f.count--;
            }
        } else {
            snprintf(line, sizeof line, "%s=%s", key, str);
            if (found >= 0) { free(f.lines[found]); f.lines[found] = strdup(line); }
            else {
                if (start < 0) {
                    f.lines = realloc(f.lines, sizeof(char *) * (f.count + 1));
                    snprintf(tmp, sizeof tmp, "[%s]", app);
                    f.lines[f.count++] = strdup(tmp);
                    end = f.count;
                }
                f.lines = realloc(f.lines, sizeof(char *) * (f.count + 1));
                memmove(f.lines + end + 1, f.lines + end, sizeof(char *) * (f.count - end));
                f.lines[end] = strdup(line);
                f.count++;
            }
        }
    }
    ok = ini_save(&f, file);
    ini_free(&f);
    return ok;
}
