/* The Linux memreader: the native library that src/NativeMemory.cs imports as "memreader".
 * Build: gcc -shared -fPIC -O2 -Wall -o libmemreader.so memreader.c */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/types.h>
#include <sys/uio.h>
#include <unistd.h>

typedef struct {
    int32_t Pid;        /* protection: read 1, write 2, execute 4 */
    int32_t ParentPid;  /* max protection */
    uint32_t Flags;     /* inheritance, 0..3 */
    uint32_t Size;      /* shared */
    uint32_t Usage;
    uint32_t Count;
    int32_t Status;     /* behaviour, 0..5 */
    uint16_t Kind;
} RegionDescriptor;

enum { Success = 0, InvalidAddress = 1, InvalidTask = 16 };

static pid_t target;

int openProcess(intptr_t pid)
{
    target = (pid_t)pid;
    return 0;
}

int readBytes(uint64_t address, uint32_t size, uint8_t *buffer, intptr_t *bytes_read)
{
    struct iovec local = { buffer, size }, remote = { (void *)(uintptr_t)address, size };
    *bytes_read = 0;
    if (address == 0 || address >= (1ULL << 63))
        return -1;
    if (process_vm_readv(target, &local, 1, &remote, 1, 0) != (ssize_t)size)
        return -1;
    *bytes_read = size;
    return 0;
}

int writeBytes(uint64_t address, uint32_t size, uint8_t *buffer)
{
    struct iovec local = { buffer, size }, remote = { (void *)(uintptr_t)address, size };
    if (address == 0 || address >= (1ULL << 63))
        return -1;
    return process_vm_writev(target, &local, 1, &remote, 1, 0) == (ssize_t)size ? 0 : -1;
}

int fmrte_mach_vm_region(uint64_t *address, RegionDescriptor *info, uint64_t *size, uint64_t *object_name)
{
    char path[64], perms[5];
    unsigned long start, end;
    int status = InvalidAddress;
    FILE *maps;

    snprintf(path, sizeof path, "/proc/%d/maps", (int)target);
    if (target == 0 || (maps = fopen(path, "r")) == NULL)
        return InvalidTask;
    while (fscanf(maps, "%lx-%lx %4s %*[^\n]", &start, &end, perms) == 3) {
        if (end <= *address || end > (1ULL << 63))
            continue;
        memset(info, 0, sizeof *info);
        info->Pid = (perms[0] == 'r') | (perms[1] == 'w') << 1 | (perms[2] == 'x') << 2;
        info->ParentPid = 7;
        info->Flags = 1;
        info->Size = perms[3] == 's';
        *address = start;
        *size = end - start;
        *object_name = 0;
        status = Success;
        break;
    }
    fclose(maps);
    return status;
}

char *getProcessName(intptr_t pid)
{
    char path[64], cmdline[4096];
    size_t n;
    FILE *f;

    snprintf(path, sizeof path, "/proc/%d/cmdline", (int)pid);
    if ((f = fopen(path, "r")) == NULL)
        return NULL;
    n = fread(cmdline, 1, sizeof cmdline - 2, f);
    fclose(f);
    cmdline[n] = cmdline[n + 1] = 0;
    n = strlen(cmdline) + 1;
    return n < sizeof cmdline ? strdup(cmdline + n) : NULL;
}

int amIWorthy(void)
{
    return 0;
}

int initFMRTE(char *path)
{
    return 0;
}

int getUID(void)
{
    return (int)getuid();
}

int teste(intptr_t *file)
{
    return 0;
}

void braca(void)
{
}

void finishHim(void)
{
}
