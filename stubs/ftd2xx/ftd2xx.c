/* Stand-in for the FTDI D2XX library (ftd2xx.dll; libftd2xx.so here), the driver through which the
 * IC-102 and LIC-102 connection plug-ins reach their USB cables. Only the calls those
 * plug-ins make, with the arguments their DllImports pass. It lists one cable of each kind; the
 * bytes written to a cable go to the logger device stand-in over TCP on 127.0.0.1, at the port in
 * the cable's environment variable (below), and what the device answers is read back.
 * Build: gcc -shared -fPIC -o bin/libftd2xx.so stubs/ftd2xx/ftd2xx.c (the build does this). */
#include <netinet/in.h>
#include <poll.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>
#include <arpa/inet.h>

enum { FT_OK = 0, FT_INVALID_HANDLE = 1, FT_DEVICE_NOT_FOUND = 2, FT_DEVICE_NOT_OPENED = 3,
	FT_INVALID_BAUD_RATE = 7, FT_INVALID_ARGS = 16 };
#define FT_LIST_NUMBER_ONLY 0x80000000u
#define FT_LIST_BY_INDEX 0x40000000u
#define FT_OPEN_BY_SERIAL_NUMBER 1u
#define FT_OPEN_BY_DESCRIPTION 2u
#define FT_PURGE_RX 1u

/* A cable: its USB product id, serial number, description, and the variable naming its device's port. */
struct cable {
	const char *pid, *serial, *description, *portVariable;
	int defaultPort, open, sock, readTimeout;
};
static struct cable cables[] = {
	{ "e540", "FT102A01", "USB IC102", "FTD2XX_IC102_PORT", 4001, 0, -1, 300 },
	{ "e541", "FT102B01", "USB LIC102", "FTD2XX_LIC102_PORT", 4002, 0, -1, 300 },
};
#define CABLES ((int)(sizeof cables / sizeof cables[0]))

/* Handles are the cable number + 1: the plug-ins keep them in an IntPtr and read it with ToInt32. */
static struct cable *opened(void *handle)
{
	intptr_t n = (intptr_t)handle;
	return n >= 1 && n <= CABLES && cables[n - 1].open ? &cables[n - 1] : NULL;
}

/* The plug-ins pass a StringBuilder with CharSet.Auto, which Windows marshals as UTF-16 and Mono
 * as UTF-8, and they read the driver's narrow bytes back by re-encoding the text as UTF-16 and
 * cutting at the first zero byte. So each pair of narrow bytes is written as the UTF-8 of the one
 * UTF-16 unit that Windows would have shown for it ("AB" -> U+4241). */
static void write_as_utf16_units(char *out, const char *text)
{
	size_t n = strlen(text);
	for (size_t i = 0; i < n; i += 2) {
		unsigned u = (unsigned char)text[i] | (i + 1 < n ? (unsigned char)text[i + 1] << 8 : 0);
		if (u < 0x80) {
			*out++ = (char)u;
		} else if (u < 0x800) {
			*out++ = (char)(0xC0 | u >> 6);
			*out++ = (char)(0x80 | (u & 0x3F));
		} else {
			*out++ = (char)(0xE0 | u >> 12);
			*out++ = (char)(0x80 | (u >> 6 & 0x3F));
			*out++ = (char)(0x80 | (u & 0x3F));
		}
	}
	*out = 0;
}

/* Windows records a plugged-in cable under HKLM\SYSTEM\CurrentControlSet\Enum\USB\Vid_0403&Pid_xxxx\
 * <serial>\Device Parameters, where the plug-ins read ConfigData (bit 2 clear: direct USB, this
 * library; set: the virtual COM port). The stand-in records a listed cable there once, in Mono's
 * registry files (MONO_REGISTRY_PATH, else Mono's own default), so the plug-ins talk to it directly. */
static void record_plugged_in(const struct cable *c)
{
	char path[1024], *p;
	const char *root = getenv("MONO_REGISTRY_PATH"), *home = getenv("HOME");
	int n;
	if (root != NULL)
		n = snprintf(path, sizeof path, "%s", root);
	else if (geteuid() == 0)
		n = snprintf(path, sizeof path, "/etc/mono/registry");
	else
		n = snprintf(path, sizeof path, "%s/.mono/registry", home ? home : ".");
	/* Mono keeps key names in lower case. */
	n += snprintf(path + n, sizeof path - n, "/LocalMachine/system/currentcontrolset/enum/usb/vid_0403&pid_%s/", c->pid);
	for (const char *s = c->serial; *s && n < (int)sizeof path - 40; s++)
		path[n++] = (char)(*s >= 'A' && *s <= 'Z' ? *s + 32 : *s);
	snprintf(path + n, sizeof path - n, "/device parameters/values.xml");
	if (access(path, F_OK) == 0)
		return;
	for (p = path + 1; (p = strchr(p, '/')) != NULL; p++) {
		*p = 0;
		mkdir(path, 0755);
		*p = '/';
	}
	FILE *f = fopen(path, "w");
	if (f != NULL) {
		fputs("<values>\n<value name=\"ConfigData\"\ntype=\"int\">0</value>\n</values>", f);
		fclose(f);
	}
}

/* The link to the logger behind the cable; none while no device listens (bytes sent are then lost,
 * as with a cable that has no logger on it). */
static int linked(struct cable *c)
{
	if (c->sock >= 0)
		return 1;
	const char *v = getenv(c->portVariable);
	struct sockaddr_in a;
	memset(&a, 0, sizeof a);
	a.sin_family = AF_INET;
	a.sin_port = htons((uint16_t)(v != NULL && atoi(v) > 0 ? atoi(v) : c->defaultPort));
	a.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
	int s = socket(AF_INET, SOCK_STREAM, 0);
	if (s < 0)
		return 0;
	if (connect(s, (struct sockaddr *)&a, sizeof a) != 0) {
		close(s);
		return 0;
	}
	c->sock = s;
	return 1;
}

static void unlink_device(struct cable *c)
{
	if (c->sock >= 0)
		close(c->sock);
	c->sock = -1;
}

/* NUMBER_ONLY: (int *count, dummy); BY_INDEX with OPEN_BY_DESCRIPTION or OPEN_BY_SERIAL_NUMBER:
 * (index, char *text). */
int FT_ListDevices(void *arg1, void *arg2, unsigned flags)
{
	if (flags & FT_LIST_NUMBER_ONLY) {
		for (int i = 0; i < CABLES; i++)
			record_plugged_in(&cables[i]);
		*(int *)arg1 = CABLES;
		return FT_OK;
	}
	int index = (int)(intptr_t)arg1;
	if (!(flags & FT_LIST_BY_INDEX) || arg2 == NULL)
		return FT_INVALID_ARGS;
	if (index < 0 || index >= CABLES)
		return FT_DEVICE_NOT_FOUND;
	if (flags & FT_OPEN_BY_DESCRIPTION)
		write_as_utf16_units(arg2, cables[index].description);
	else if (flags & FT_OPEN_BY_SERIAL_NUMBER)
		write_as_utf16_units(arg2, cables[index].serial);
	else
		return FT_INVALID_ARGS;
	return FT_OK;
}

/* The serial number comes as the bytes of a .NET byte[] with no terminating zero: it is matched
 * on the listed serial numbers' length. An open cable is busy. */
int FT_OpenEx(const char *serial, unsigned flags, void **handle)
{
	*handle = NULL;
	if (flags != FT_OPEN_BY_SERIAL_NUMBER || serial == NULL)
		return FT_INVALID_ARGS;
	for (int i = 0; i < CABLES; i++) {
		if (strncmp(serial, cables[i].serial, strlen(cables[i].serial)) != 0)
			continue;
		if (cables[i].open)
			return FT_DEVICE_NOT_OPENED;
		cables[i].open = 1;
		cables[i].readTimeout = 300;
		*handle = (void *)(intptr_t)(i + 1);
		return FT_OK;
	}
	return FT_DEVICE_NOT_FOUND;
}

int FT_Close(void *handle)
{
	struct cable *c = opened(handle);
	if (c == NULL)
		return FT_INVALID_HANDLE;
	unlink_device(c);
	c->open = 0;
	return FT_OK;
}

int FT_SetBaudRate(void *handle, int baudRate)
{
	if (opened(handle) == NULL)
		return FT_INVALID_HANDLE;
	return baudRate > 0 ? FT_OK : FT_INVALID_BAUD_RATE;
}

int FT_SetUSBParameters(void *handle, int inTransferSize, int outTransferSize)
{
	if (opened(handle) == NULL)
		return FT_INVALID_HANDLE;
	return inTransferSize > 0 && outTransferSize > 0 ? FT_OK : FT_INVALID_ARGS;
}

int FT_SetResetPipeRetryCount(void *handle, int count)
{
	return opened(handle) == NULL ? FT_INVALID_HANDLE : FT_OK;
}

int FT_SetTimeouts(void *handle, int readTimeout, int writeTimeout)
{
	struct cable *c = opened(handle);
	if (c == NULL)
		return FT_INVALID_HANDLE;
	c->readTimeout = readTimeout;
	return FT_OK;
}

/* Bytes waiting to be read. */
int FT_GetQueueStatus(void *handle, int *amountInRxQueue)
{
	struct cable *c = opened(handle);
	int n = 0;
	if (c == NULL)
		return FT_INVALID_HANDLE;
	if (c->sock >= 0 && ioctl(c->sock, FIONREAD, &n) != 0)
		n = 0;
	*amountInRxQueue = n;
	return FT_OK;
}

/* PURGE_RX drops the bytes received and not read; sent bytes are never held back. */
int FT_Purge(void *handle, unsigned mask)
{
	struct cable *c = opened(handle);
	char buffer[4096];
	if (c == NULL)
		return FT_INVALID_HANDLE;
	if ((mask & FT_PURGE_RX) && c->sock >= 0)
		while (recv(c->sock, buffer, sizeof buffer, MSG_DONTWAIT) > 0)
			;
	return FT_OK;
}

int FT_Write(void *handle, const unsigned char *buffer, int bytesToWrite, int *bytesWritten)
{
	struct cable *c = opened(handle);
	*bytesWritten = 0;
	if (c == NULL)
		return FT_INVALID_HANDLE;
	if (linked(c) && send(c->sock, buffer, (size_t)bytesToWrite, MSG_NOSIGNAL) != bytesToWrite)
		unlink_device(c);
	*bytesWritten = bytesToWrite;
	return FT_OK;
}

/* Waits until bytesToRead bytes have come or the read timeout has passed. */
int FT_Read(void *handle, unsigned char *buffer, int bytesToRead, int *bytesReturned)
{
	struct cable *c = opened(handle);
	struct timespec start, now;
	int got = 0;
	*bytesReturned = 0;
	if (c == NULL)
		return FT_INVALID_HANDLE;
	clock_gettime(CLOCK_MONOTONIC, &start);
	while (got < bytesToRead && c->sock >= 0) {
		clock_gettime(CLOCK_MONOTONIC, &now);
		long left = c->readTimeout - ((now.tv_sec - start.tv_sec) * 1000 + (now.tv_nsec - start.tv_nsec) / 1000000);
		struct pollfd p = { c->sock, POLLIN, 0 };
		if (left <= 0 || poll(&p, 1, (int)left) <= 0)
			break;
		ssize_t r = recv(c->sock, buffer + got, (size_t)(bytesToRead - got), 0);
		if (r <= 0) {
			unlink_device(c);
			break;
		}
		got += (int)r;
	}
	*bytesReturned = got;
	return FT_OK;
}

/* Only the status is read by the plug-ins: it tells whether a handle is still open. */
int FT_GetDeviceInfo(void *handle, unsigned *type, unsigned *id, char *serialNumber, char *description, void *dummy)
{
	struct cable *c = opened(handle);
	if (c == NULL)
		return FT_INVALID_HANDLE;
	*type = 5; /* FT_DEVICE_232R */
	*id = 0x0403u << 16 | (unsigned)strtoul(c->pid, NULL, 16);
	strcpy(serialNumber, c->serial);
	strcpy(description, c->description);
	return FT_OK;
}
