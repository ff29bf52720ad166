/*
 * Stand-in helper for the CAN adapter's serial line (LD_PRELOAD library).
 * Linux answers ENOTTY to the modem-line ioctls on a pseudo-terminal, so Mono's SerialPort
 * cannot open one. Where the real call fails with ENOTTY, TIOCMGET, TIOCMSET, TIOCMBIS and
 * TIOCMBIC answer success (TIOCMGET with no lines set); every other call is left as it is.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return result;
}
