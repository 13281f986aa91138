/*
 * Stand-in for ActiveSync's rapi.dll and for the few kernel32.dll calls of CeFileSystem and
 * FileCopyDialog, so that they run under Mono on Linux (mapped by <dllmap> in the program's
 * config; built by DataPortConsole.csproj with gcc into librapi.so).
 *
 * The device is a folder, RAPI_DEVICE_DIR: it is connected while that folder exists, and a
 * device path such as "\My Documents\a.sdf" names a file under it. The device's server is the
 * agent program started for that folder, reached at RAPI_DEVICE_AGENT ("host:port"):
 * CeRapiInvoke hands the request block to it as one frame (int32 little-endian length, then
 * the bytes) and returns its reply frame. Desktop paths of the kernel32 calls are taken as
 * given, with '\' read as '/'.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <fnmatch.h>
#include <netdb.h>
#include <pthread.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <unistd.h>

typedef uint16_t WCHAR;
typedef uint32_t DWORD;
typedef int32_t HRESULT;

#define S_OK 0
#define E_FAIL ((HRESULT)0x80004005)
#define E_INVALIDARG ((HRESULT)0x80070057)
#define E_UNEXPECTED ((HRESULT)0x8000FFFF)
#define HRESULT_WIN32(e) ((HRESULT)(0x80070000u | (e)))
#define ERROR_DEVICE_NOT_CONNECTED 1167
#define WSAECONNRESET 10054
#define WSAECONNREFUSED 10061
#define INVALID_HANDLE ((intptr_t)-1)
#define WAIT_TIMEOUT 0x102
#define WAIT_FAILED 0xFFFFFFFFu

typedef struct { DWORD cbSize; intptr_t heRapiInit; HRESULT hrRapiInit; } RAPIINIT;

#pragma pack(push, 4)
typedef struct
{
    DWORD dwFileAttributes;
    uint64_t ftCreationTime, ftLastAccessTime, ftLastWriteTime;
    DWORD nFileSizeHigh, nFileSizeLow, dwOID;
    WCHAR cFileName[260];
} CE_FIND_DATA;
#pragma pack(pop)

typedef struct { intptr_t hProcess, hThread; DWORD dwProcessId, dwThreadId; } PROCESS_INFORMATION;

/* Handles: files, RAPI init events and processes share one table. */
enum { H_FREE, H_FILE, H_EVENT, H_PROCESS };
#define MAX_HANDLES 256
static struct { int kind; int value; } s_handles[MAX_HANDLES];
static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static int s_nInit = 0;
static intptr_t s_hInitEvent = 0;
static pthread_mutex_t s_ioLock = PTHREAD_MUTEX_INITIALIZER;
static int s_sock = -1;

static intptr_t new_handle(int kind, int value)
{
    pthread_mutex_lock(&s_lock);
    for (int i = 0; i < MAX_HANDLES; i++)
    {
        if (s_handles[i].kind == H_FREE)
        {
            s_handles[i].kind = kind;
            s_handles[i].value = value;
            pthread_mutex_unlock(&s_lock);
            return (intptr_t)(i + 1) * 4;
        }
    }
    pthread_mutex_unlock(&s_lock);
    return INVALID_HANDLE;
}

static int handle_slot(intptr_t h, int kind)
{
    intptr_t i = h / 4 - 1;
    if (h % 4 != 0 || i < 0 || i >= MAX_HANDLES || s_handles[i].kind != kind)
        return -1;
    return (int)i;
}

/* UTF-16 (as Mono marshals a Unicode string) to UTF-8; a path gets '/' for '\'. */
static char *to_utf8(const WCHAR *w, int bPath)
{
    size_t n = 0;
    while (w[n]) n++;
    char *s = malloc(n * 3 + 1), *p = s;
    for (size_t i = 0; i < n; i++)
    {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (bPath && c == '\\') c = '/';
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return s;
}

static void to_utf16(const char *s, WCHAR *w, size_t max)
{
    size_t n = 0;
    const unsigned char *p = (const unsigned char *)s;
    while (*p && n + 2 < max)
    {
        uint32_t c = *p++;
        if (c >= 0xF0) { c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
        else if (c >= 0xE0) { c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0) { c = ((c & 0x1F) << 6) | (p[0] & 0x3F); p += 1; }
        if (c >= 0x10000) { c -= 0x10000; w[n++] = 0xD800 | (c >> 10); w[n++] = 0xDC00 | (c & 0x3FF); }
        else w[n++] = (WCHAR)c;
    }
    w[n] = 0;
}

static int device_connected(void)
{
    struct stat st;
    const char *dir = getenv("RAPI_DEVICE_DIR");
    return dir != NULL && stat(dir, &st) == 0 && S_ISDIR(st.st_mode);
}

/* Device path to the file under the device folder. */
static char *device_path(const WCHAR *w)
{
    char *rel = to_utf8(w, 1);
    const char *dir = getenv("RAPI_DEVICE_DIR");
    char *full = malloc(strlen(dir) + strlen(rel) + 2);
    strcpy(full, dir);
    if (rel[0] != '/') strcat(full, "/");
    strcat(full, rel);
    free(rel);
    return full;
}

static intptr_t open_file(char *path, DWORD access, DWORD disposition)
{
    static const int create[] = { 0, O_CREAT | O_EXCL, O_CREAT | O_TRUNC, 0, O_CREAT, O_TRUNC };
    /* GENERIC_READ/WRITE/ALL, or the specific rights FILE_READ_DATA, FILE_WRITE_DATA and
     * FILE_APPEND_DATA */
    int bRead = (access & 0x90000001u) != 0, bWrite = (access & 0x50000006u) != 0;
    int flags = bWrite ? (bRead ? O_RDWR : O_WRONLY) : O_RDONLY;
    if (disposition < 1 || disposition > 5)
    {
        free(path);
        return INVALID_HANDLE;
    }
    int fd = open(path, flags | create[disposition], 0666);
    free(path);
    if (fd < 0)
        return INVALID_HANDLE;
    intptr_t h = new_handle(H_FILE, fd);
    if (h == INVALID_HANDLE)
        close(fd);
    return h;
}

static int read_file(intptr_t h, void *buf, DWORD n, DWORD *pRead)
{
    int i = handle_slot(h, H_FILE);
    ssize_t got = 0, r = 1;
    while (i >= 0 && got < (ssize_t)n && r > 0)
        if ((r = read(s_handles[i].value, (char *)buf + got, n - got)) > 0) got += r;
    *pRead = (DWORD)got;
    return i >= 0 && r >= 0;
}

static int write_file(intptr_t h, const void *buf, DWORD n, DWORD *pWritten)
{
    int i = handle_slot(h, H_FILE);
    ssize_t put = 0, r = 1;
    while (i >= 0 && put < (ssize_t)n && r > 0)
        if ((r = write(s_handles[i].value, (const char *)buf + put, n - put)) > 0) put += r;
    *pWritten = (DWORD)put;
    return i >= 0 && put == (ssize_t)n;
}

static DWORD file_size(intptr_t h, DWORD *pHigh)
{
    struct stat st;
    int i = handle_slot(h, H_FILE);
    if (i < 0 || fstat(s_handles[i].value, &st) != 0)
        return 0xFFFFFFFFu;
    if (pHigh) *pHigh = (DWORD)((uint64_t)st.st_size >> 32);
    return (DWORD)st.st_size;
}

static int close_handle(intptr_t h)
{
    intptr_t i = h / 4 - 1;
    if (h % 4 != 0 || i < 0 || i >= MAX_HANDLES || s_handles[i].kind == H_FREE)
        return 0;
    if (s_handles[i].kind == H_FILE)
        close(s_handles[i].value);
    else if (s_handles[i].kind == H_PROCESS)
        waitpid(s_handles[i].value, NULL, WNOHANG);
    pthread_mutex_lock(&s_lock);
    s_handles[i].kind = H_FREE;
    pthread_mutex_unlock(&s_lock);
    return 1;
}

/* ---- kernel32 ---- */

intptr_t CreateFileW(const WCHAR *name, DWORD access, DWORD share, void *sec, DWORD disposition,
    DWORD flags, intptr_t tmpl)
{
    return open_file(to_utf8(name, 1), access, disposition);
}

int ReadFile(intptr_t h, void *buf, DWORD n, DWORD *pRead, void *ovl) { return read_file(h, buf, n, pRead); }
int WriteFile(intptr_t h, const void *buf, DWORD n, DWORD *pWritten, void *ovl) { return write_file(h, buf, n, pWritten); }
DWORD GetFileSize(intptr_t h, DWORD *pHigh) { return file_size(h, pHigh); }
int CloseHandle(intptr_t h) { return close_handle(h); }

/* A RAPI init event is signalled once the device is connected. */
DWORD WaitForSingleObject(intptr_t h, DWORD ms)
{
    if (handle_slot(h, H_EVENT) < 0)
        return WAIT_FAILED;
    for (DWORD waited = 0; ; waited += 50)
    {
        if (device_connected())
            return 0;
        if (waited >= ms)
            return WAIT_TIMEOUT;
        usleep(50 * 1000);
    }
}

/* ---- rapi ---- */

HRESULT CeRapiInitEx(RAPIINIT *p)
{
    if (p == NULL || p->cbSize != sizeof(RAPIINIT))
        return E_INVALIDARG;
    /* One event for the one device link; it stays for the life of the process. */
    if (s_hInitEvent == 0)
        s_hInitEvent = new_handle(H_EVENT, 0);
    p->heRapiInit = s_hInitEvent;
    p->hrRapiInit = S_OK;
    pthread_mutex_lock(&s_lock);
    s_nInit++;
    pthread_mutex_unlock(&s_lock);
    return S_OK;
}

HRESULT CeRapiUninit(void)
{
    pthread_mutex_lock(&s_lock);
    if (s_nInit == 0)
    {
        pthread_mutex_unlock(&s_lock);
        return E_FAIL;
    }
    /* The last uninit ends the link to the server; a call still waiting on it fails. */
    if (--s_nInit == 0 && s_sock >= 0)
    {
        if (pthread_mutex_trylock(&s_ioLock) == 0)
        {
            close(s_sock);
            s_sock = -1;
            pthread_mutex_unlock(&s_ioLock);
        }
        else
            shutdown(s_sock, SHUT_RDWR);
    }
    pthread_mutex_unlock(&s_lock);
    return S_OK;
}

HRESULT CeRapiFreeBuffer(void *p)
{
    free(p);
    return S_OK;
}

intptr_t CeCreateFile(const WCHAR *name, DWORD access, DWORD share, void *sec, DWORD disposition,
    DWORD flags, intptr_t tmpl)
{
    return device_connected() ? open_file(device_path(name), access, disposition) : INVALID_HANDLE;
}

int CeReadFile(intptr_t h, void *buf, DWORD n, DWORD *pRead, void *ovl) { return read_file(h, buf, n, pRead); }
int CeWriteFile(intptr_t h, const void *buf, DWORD n, DWORD *pWritten, void *ovl) { return write_file(h, buf, n, pWritten); }
DWORD CeGetFileSize(intptr_t h, DWORD *pHigh) { return file_size(h, pHigh); }
int CeCloseHandle(intptr_t h) { return close_handle(h); }

int CeDeleteFile(const WCHAR *name)
{
    if (!device_connected())
        return 0;
    char *path = device_path(name);
    int ok = unlink(path) == 0;
    free(path);
    return ok;
}

static uint64_t filetime(struct timespec t)
{
    return ((uint64_t)t.tv_sec + 11644473600ull) * 10000000ull + (uint64_t)t.tv_nsec / 100;
}

/* Lists the entries matching the pattern's last part ("*.*" is every name), in a buffer of
 * CE_FIND_DATA records that CeRapiFreeBuffer frees. */
int CeFindAllFiles(const WCHAR *pattern, DWORD flags, DWORD *pCount, CE_FIND_DATA **ppData)
{
    *pCount = 0;
    *ppData = NULL;
    if (!device_connected())
        return 0;
    char *path = device_path(pattern);
    char *slash = strrchr(path, '/');
    char *mask = slash + 1;
    *slash = 0;
    if (strcmp(mask, "*.*") == 0)
        mask = "*";
    DIR *d = opendir(path);
    if (d == NULL)
    {
        free(path);
        return 0;
    }
    size_t cap = 16;
    CE_FIND_DATA *list = calloc(cap, sizeof(CE_FIND_DATA));
    struct dirent *e;
    while ((e = readdir(d)) != NULL)
    {
        struct stat st;
        char *full = malloc(strlen(path) + strlen(e->d_name) + 2);
        sprintf(full, "%s/%s", path, e->d_name);
        int ok = strcmp(e->d_name, ".") && strcmp(e->d_name, "..")
            && fnmatch(mask, e->d_name, FNM_CASEFOLD) == 0 && stat(full, &st) == 0;
        DWORD attr = 0;
        if (ok)
        {
            attr = S_ISDIR(st.st_mode) ? 0x10 : 0x80;
            if (e->d_name[0] == '.') attr |= 0x02;
            if (access(full, W_OK) != 0) attr |= 0x01;
            if ((flags & 0x1000) && S_ISDIR(st.st_mode))
            {
                DIR *sub = opendir(full);
                struct dirent *c;
                while (sub != NULL && (c = readdir(sub)) != NULL)
                    if (strcmp(c->d_name, ".") && strcmp(c->d_name, ".."))
                    {
                        attr |= 0x10000;
                        break;
                    }
                if (sub != NULL) closedir(sub);
            }
            if (((flags & 0x2000) && (attr & 0x02)) || ((flags & 0x4000) && !(attr & 0x10)))
                ok = 0;
        }
        free(full);
        if (!ok)
            continue;
        if (*pCount == cap)
        {
            list = realloc(list, (cap *= 2) * sizeof(CE_FIND_DATA));
            memset(list + *pCount, 0, (cap - *pCount) * sizeof(CE_FIND_DATA));
        }
        CE_FIND_DATA *f = &list[(*pCount)++];
        f->dwFileAttributes = attr;
        f->ftCreationTime = filetime(st.st_ctim);
        f->ftLastAccessTime = filetime(st.st_atim);
        f->ftLastWriteTime = filetime(st.st_mtim);
        f->nFileSizeHigh = (DWORD)((uint64_t)st.st_size >> 32);
        f->nFileSizeLow = (DWORD)st.st_size;
        f->dwOID = (DWORD)st.st_ino;
        to_utf16(e->d_name, f->cFileName, 260);
    }
    closedir(d);
    free(path);
    *ppData = list;
    return 1;
}

/* Runs the device's program (a file under the device folder) in the device folder, with the
 * command line, as given, split at spaces into its arguments. */
int CeCreateProcess(const WCHAR *app, const WCHAR *cmd, void *a, void *b, int inherit, DWORD flags,
    void *env, void *dir, void *si, PROCESS_INFORMATION *pi)
{
    if (!device_connected())
        return 0;
    char *path = device_path(app);
    char *line = cmd ? to_utf8(cmd, 0) : strdup("");
    char *argv[64] = { path };
    int argc = 1;
    for (char *tok = strtok(line, " "); tok && argc < 63; tok = strtok(NULL, " "))
        argv[argc++] = tok;
    argv[argc] = NULL;
    posix_spawn_file_actions_t fa;
    posix_spawn_file_actions_init(&fa);
    posix_spawn_file_actions_addchdir_np(&fa, getenv("RAPI_DEVICE_DIR"));
    pid_t pid;
    int ok = posix_spawn(&pid, path, &fa, NULL, argv, environ) == 0;
    posix_spawn_file_actions_destroy(&fa);
    free(path);
    free(line);
    if (ok)
    {
        memset(pi, 0, sizeof(*pi));
        pi->hProcess = new_handle(H_PROCESS, pid);
        pi->dwProcessId = (DWORD)pid;
    }
    return ok;
}

static int io_all(int sock, void *buf, size_t n, int writing)
{
    size_t done = 0;
    while (done < n)
    {
        ssize_t r = writing ? send(sock, (char *)buf + done, n - done, MSG_NOSIGNAL)
            : recv(sock, (char *)buf + done, n - done, 0);
        if (r <= 0)
            return 0;
        done += (size_t)r;
    }
    return 1;
}

static HRESULT connect_agent(void)
{
    const char *addr = getenv("RAPI_DEVICE_AGENT");
    const char *colon = addr ? strrchr(addr, ':') : NULL;
    if (colon == NULL)
        return E_FAIL;
    char host[256];
    snprintf(host, sizeof(host), "%.*s", (int)(colon - addr), addr);
    struct addrinfo hints = { 0 }, *res;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, colon + 1, &hints, &res) != 0)
        return E_FAIL;
    int sock = socket(res->ai_family, SOCK_STREAM, 0);
    int err = connect(sock, res->ai_addr, res->ai_addrlen) == 0 ? 0 : errno;
    freeaddrinfo(res);
    if (err != 0)
    {
        close(sock);
        return err == ECONNREFUSED ? HRESULT_WIN32(WSAECONNREFUSED) : E_FAIL;
    }
    s_sock = sock;
    return S_OK;
}

/* Block mode: the request goes to the device's server, whose reply comes back in a buffer
 * for CeRapiFreeBuffer; pInput is the caller's, freed here as RAPI does. */
HRESULT CeRapiInvoke(const WCHAR *dll, const WCHAR *function, DWORD cbInput, void *pInput,
    DWORD *pcbOutput, void **ppOutput, void **ppStream, DWORD reserved)
{
    HRESULT hr = S_OK;
    *pcbOutput = 0;
    *ppOutput = NULL;
    pthread_mutex_lock(&s_ioLock);
    if (s_nInit == 0)
        hr = E_UNEXPECTED;
    else if (!device_connected())
        hr = HRESULT_WIN32(ERROR_DEVICE_NOT_CONNECTED);
    else if (s_sock < 0)
        hr = connect_agent();
    if (hr == S_OK)
    {
        uint32_t len = cbInput;
        uint8_t head[4] = { len, len >> 8, len >> 16, len >> 24 };
        if (io_all(s_sock, head, 4, 1) && io_all(s_sock, pInput, cbInput, 1) && io_all(s_sock, head, 4, 0))
        {
            len = head[0] | head[1] << 8 | head[2] << 16 | (uint32_t)head[3] << 24;
            *ppOutput = malloc(len ? len : 1);
            if (io_all(s_sock, *ppOutput, len, 0))
                *pcbOutput = len;
            else
                hr = HRESULT_WIN32(WSAECONNRESET);
        }
        else
            hr = HRESULT_WIN32(WSAECONNRESET);
        if (hr != S_OK)
        {
            free(*ppOutput);
            *ppOutput = NULL;
            close(s_sock);
            s_sock = -1;
        }
    }
    pthread_mutex_unlock(&s_ioLock);
    free(pInput);
    return hr;
}
