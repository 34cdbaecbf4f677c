/* Stand-in for the game process: not the game. Started as `<exe> <version-text> <image-file>`; maps
 * each image record [uint64 address][uint32 length][length bytes] (little endian) read+write at its
 * address, prints "ready" and waits until killed, or until its stdin pipe closes.
 * Build (non-PIE, main module at 0x400000; the file is named by the resolver's text for 982729912):
 *   gcc -no-pie -O2 -Wall -o 982729912 game.c */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

static size_t readAll(int fd, void *buffer, size_t size)
{
    size_t done = 0;
    ssize_t n;

    while (done < size && (n = read(fd, (char *)buffer + done, size - done)) > 0)
        done += (size_t)n;
    return done;
}

int main(int argc, char **argv)
{
    unsigned char header[12];
    uint64_t address, page = (uint64_t)sysconf(_SC_PAGESIZE);
    uint32_t length;
    size_t n;
    struct stat st;
    char c;
    int fd;

    if (argc < 3 || (fd = open(argv[2], O_RDONLY)) < 0) {
        perror("image");
        return 2;
    }
    while ((n = readAll(fd, header, sizeof header)) == sizeof header) {
        memcpy(&address, header, 8);
        memcpy(&length, header + 8, 4);
        for (uint64_t p = address & ~(page - 1); p < address + length; p += page) {
            void *m = mmap((void *)p, page, PROT_READ | PROT_WRITE,
                           MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
            if (m == MAP_FAILED ? errno != EEXIST : m != (void *)p) {
                perror("mmap");
                return 3;
            }
        }
        if (readAll(fd, (void *)address, length) != length) {
            perror("segment");
            return 4;
        }
    }
    if (n != 0) {
        fprintf(stderr, "image: truncated record\n");
        return 4;
    }
    close(fd);
    write(1, "ready\n", 6);
    if (fstat(0, &st) == 0 && S_ISFIFO(st.st_mode))
        while (read(0, &c, 1) > 0)
            ;
    else
        for (;;)
            pause();
    return 0;
}
