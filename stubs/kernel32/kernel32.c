/*
 * Stand-in for the two Kernel32.dll calls that LORDELIN.Utilities.PerfTimer imports
 * (QueryPerformanceFrequency, QueryPerformanceCounter), for Mono off Windows.
 * LORDELINUtilities.dll.config maps Kernel32.dll to this library; the counter is
 * CLOCK_MONOTONIC in nanoseconds.
 */
#include <stdint.h>
#include <time.h>

int QueryPerformanceFrequency(int64_t *li)
{
    *li = 1000000000LL;
    return 1;
}

int QueryPerformanceCounter(int64_t *li)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    *li = (int64_t)ts.tv_sec * 1000000000LL + ts.tv_nsec;
    return 1;
}
