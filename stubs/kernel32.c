/*
 * Stand-in for Windows' kernel32.dll on Linux, loaded by Mono as libkernel32.so in place of the
 * real library. It serves only GetCurrentThreadId, which Garvibex.Win32.WindowsAPI declares.
 */
#include <sys/syscall.h>
#include <unistd.h>

int GetCurrentThreadId(void)
{
    return (int)syscall(SYS_gettid);
}
