/*
 * Stand-in for the Windows COM runtime (ole32.dll) and the user32.dll / kernel32.dll calls the programs make,
 * for Mono on Linux. One library, loaded by Mono as libole32.so, libuser32.so and libkernel32.so.
 *
 * ole32    CoRegisterClassObject keeps a class factory and listens on a Unix socket named after the user and the
 *          CLSID (abstract namespace); connections are accepted once the class is resumed. Each connection creates
 *          one object through the factory and makes the requested calls on it, on the WinForms UI thread (the
 *          thread that resumed the class) when WinForms is loaded. CoCreateInstance connects to that socket, or
 *          starts the server from its LocalServer32 registration in Mono's registry and retries, and returns a
 *          proxy whose vtable forwards the calls. The calls of one interface, IDalrilioIntegrationClient, are
 *          carried, as its type library would describe them (see STRINGS).
 * user32   PostThreadMessage(WM_QUIT) ends the UI thread's message loop; GetClientRect, SetParent, MoveWindow and
 *          ShowWindow work on the WinForms controls (Mono's windows) of this process.
 * kernel32 GetCurrentThreadId.
 *
 * Managed code is reached through Mono's embedding API, looked up at run time in the running mono.
 * Strings are Mono's BSTRs: 4-byte byte length, UTF-16, NUL; allocated with malloc, freed from 4 bytes before.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/socket.h>
#include <sys/syscall.h>
#include <sys/un.h>
#include <unistd.h>

typedef int32_t HRESULT;
typedef uint16_t *BSTR;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { void **vtbl; } Unk;                      /* a COM object: a pointer to its vtable */
typedef struct { uint16_t vt, reserved[3]; void *value[2]; } VARIANT;

#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_FAIL ((HRESULT)0x80004005)
#define CO_E_OBJISREG ((HRESULT)0x800401FB)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define CO_E_SERVER_EXEC_FAILURE ((HRESULT)0x80080005)
#define RPC_E_DISCONNECTED ((HRESULT)0x80010108)
#define REGCLS_SUSPENDED 4
#define WM_QUIT 0x12
#define OP_CREATE (-1)                                    /* requests besides the vtable slots */
#define OP_QUERY (-2)

/* IDalrilioIntegrationClient is dual, so its methods start at vtable slot 7 (after IUnknown and IDispatch):
   7 Execute(BSTR verb, BSTR json), 8 RecordConduitRequest(BSTR), 9 DisplayAndLogError(BSTR),
   10 AttachEventListener(VARIANT listener, BSTR method, BSTR *clientId), 11 DetachEventListener().
   STRINGS: how many BSTRs each one takes in. The listener object is not carried across processes: the server
   gets an empty VARIANT (null). */
#define FIRST_SLOT 7
static const int STRINGS[] = { 2, 1, 1, 1, 0 };
#define LAST_SLOT (FIRST_SLOT + (int)(sizeof STRINGS / sizeof *STRINGS) - 1)

#define ADDREF(obj) ((uint32_t(*)(Unk *))(obj)->vtbl[1])(obj)
#define RELEASE(obj) ((uint32_t(*)(Unk *))(obj)->vtbl[2])(obj)

/* ---- Mono's embedding API ---- */

#define MONO(ret, name, ...) ((ret(*)(__VA_ARGS__))dlsym(RTLD_DEFAULT, #name))

static void *klass(void *image, const char *space, const char *name)
{
    return image ? MONO(void *, mono_class_from_name, void *, const char *, const char *)(image, space, name) : NULL;
}

static void *method(void *cls, const char *name, int argc)
{
    return cls ? MONO(void *, mono_class_get_method_from_name, void *, const char *, int)(cls, name, argc) : NULL;
}

static void *unbox(void *boxed)
{
    return MONO(void *, mono_object_unbox, void *)(boxed);
}

/* Attaches the calling native thread to Mono, marked background so the runtime can exit without it
   (threads Mono already knows are left as they are). */
static void attach(void)
{
    static __thread int attached;
    if (attached || (attached = 1, MONO(void *, mono_domain_get, void)()))
        return;
    void *thread = MONO(void *, mono_thread_attach, void *)(MONO(void *, mono_get_root_domain, void)());
    void *corlib = MONO(void *, mono_get_corlib, void)();
    uint8_t yes = 1;
    void *args[] = { &yes };
    MONO(void *, mono_runtime_invoke, void *, void *, void **, void **)(
        method(klass(corlib, "System.Threading", "Thread"), "set_IsBackground", 1), thread, args, NULL);
}

/* A type of System.Windows.Forms, or NULL when WinForms is not loaded in this process. */
static void *forms_type(const char *name)
{
    void *(*loaded)(const char *) = MONO(void *, mono_image_loaded, const char *);
    return loaded ? klass(loaded("System.Windows.Forms"), "System.Windows.Forms", name) : NULL;
}

static void *forms(const char *type, const char *name, int argc)
{
    return method(forms_type(type), name, argc);
}

/* Runs a managed method; returns its (boxed) result, NULL when it threw or is missing. */
static void *invoke(void *method, void *obj, void **args, int *threw)
{
    void *exc = NULL, *res = NULL;
    attach();
    if (method)
        res = MONO(void *, mono_runtime_invoke, void *, void *, void **, void **)(method, obj, args, &exc);
    if (threw)
        *threw = exc || !method;
    return exc ? NULL : res;
}

/* ---- Server side: one request of a connection, run on the object (or on the factory, for OP_CREATE) ---- */

static struct
{
    Unk *factory;
    int fd, accepting;
} reg = { NULL, -1, 0 };

struct call
{
    int op, count;
    BSTR in[4], out;
    Unk *obj;
    HRESULT hr;
};

static void run_call(struct call *c)
{
    void **vt = c->obj ? c->obj->vtbl : NULL, *got = NULL;
    GUID *iid = (GUID *)c->in[0];
    BSTR *in = c->in;
    if (c->op < 0 && (c->count != 1 || !iid || ((uint32_t *)iid)[-1] != sizeof(GUID)))
        c->hr = E_FAIL;
    else if (c->op == OP_CREATE)
        c->hr = reg.factory ? ((HRESULT(*)(Unk *, void *, GUID *, Unk **))reg.factory->vtbl[3])(reg.factory, NULL, iid, &c->obj) : E_FAIL;
    else if (c->op == OP_QUERY)
    {
        if ((c->hr = ((HRESULT(*)(Unk *, GUID *, void **))vt[0])(c->obj, iid, &got)) == S_OK)
            RELEASE((Unk *)got);
    }
    else if (c->op < FIRST_SLOT || c->op > LAST_SLOT || c->count != STRINGS[c->op - FIRST_SLOT])
        c->hr = E_NOTIMPL;
    else if (c->op == 7)
        c->hr = ((HRESULT(*)(Unk *, BSTR, BSTR))vt[7])(c->obj, in[0], in[1]);
    else if (c->op == 10)
        c->hr = ((HRESULT(*)(Unk *, VARIANT, BSTR, BSTR *))vt[10])(c->obj, (VARIANT){ 0 }, in[0], &c->out);
    else if (c->op == 11)
        c->hr = ((HRESULT(*)(Unk *))vt[11])(c->obj);
    else
        c->hr = ((HRESULT(*)(Unk *, BSTR))vt[c->op])(c->obj, in[0]);
}

/* Calls run on the UI thread through Control.Invoke of a control made there, with a MethodInvoker for ui_run. */
static uint32_t ui_control, ui_delegate;                  /* GC handles; 0 when calls run on their own thread */
static pthread_mutex_t ui_lock = PTHREAD_MUTEX_INITIALIZER;
static struct call *ui_call;

static void ui_run(void)
{
    run_call(ui_call);
    ui_call = NULL;
}

static void ui_setup(void)
{
    void *control_type = forms_type("Control"), *domain = MONO(void *, mono_get_root_domain, void)();
    if (ui_control || !control_type)
        return;
    void *control = MONO(void *, mono_object_new, void *, void *)(domain, control_type);
    MONO(void, mono_runtime_object_init, void *)(control);
    invoke(method(control_type, "get_Handle", 0), control, NULL, NULL);
    void *type = MONO(void *, mono_type_get_object, void *, void *)(domain,
        MONO(void *, mono_class_get_type, void *)(forms_type("MethodInvoker")));
    void *fn = (void *)ui_run, *args[] = { &fn, type };
    void *marshal = klass(MONO(void *, mono_get_corlib, void)(), "System.Runtime.InteropServices", "Marshal");
    void *delegate = invoke(method(marshal, "GetDelegateForFunctionPointer", 2), NULL, args, NULL);
    if (!delegate)
        return;
    ui_delegate = MONO(uint32_t, mono_gchandle_new, void *, int)(delegate, 0);
    ui_control = MONO(uint32_t, mono_gchandle_new, void *, int)(control, 0);
}

/* Runs the call on the UI thread; on this thread when there is none, or when its message loop has ended. */
static void on_ui(struct call *c)
{
    void *(*target)(uint32_t) = MONO(void *, mono_gchandle_get_target, uint32_t);
    pthread_mutex_lock(&ui_lock);
    ui_call = c;
    if (ui_control)
    {
        void *args[] = { target(ui_delegate) };
        invoke(forms("Control", "Invoke", 1), target(ui_control), args, NULL);
    }
    if (ui_call)
        run_call(c);
    ui_call = NULL;
    pthread_mutex_unlock(&ui_lock);
}

/* ---- The wire: requests [op][count][strings], replies [hresult][string]; a string is its byte length (-1 for
   null) and its UTF-16 bytes ---- */

static BSTR bstr(const void *bytes, uint32_t len)
{
    uint32_t *p = malloc(len + 6);
    p[0] = len;
    memcpy(p + 1, bytes, len);
    memset((char *)(p + 1) + len, 0, 2);
    return (BSTR)(p + 1);
}

static void bstr_free(BSTR s)
{
    if (s)
        free((uint32_t *)s - 1);
}

static int shutting_down(void)
{
    return MONO(int, mono_runtime_is_shutting_down, void)();
}

/* Sends or receives it all; a receive interrupted by Mono's shutdown ends, so the runtime need not wait. */
static int io(int fd, void *buf, size_t len, int out)
{
    for (size_t done = 0; done < len;)
    {
        ssize_t n = out ? send(fd, (char *)buf + done, len - done, MSG_NOSIGNAL) : recv(fd, (char *)buf + done, len - done, 0);
        if (n <= 0 && !(n < 0 && errno == EINTR && !shutting_down()))
            return 0;
        done += n > 0 ? n : 0;
    }
    return 1;
}

static int put_int(int fd, int32_t v)
{
    return io(fd, &v, 4, 1);
}

static int get_int(int fd, int32_t *v)
{
    return io(fd, v, 4, 0);
}

static int put_bstr(int fd, BSTR s)
{
    return s ? put_int(fd, ((int32_t *)s)[-1]) && io(fd, s, ((uint32_t *)s)[-1], 1) : put_int(fd, -1);
}

static int get_bstr(int fd, BSTR *s)
{
    int32_t len;
    *s = NULL;
    if (!get_int(fd, &len) || len < -1 || len > (64 << 20))
        return 0;
    if (len < 0)
        return 1;
    char *buf = malloc(len + 1);
    int ok = io(fd, buf, len, 0);
    if (ok)
        *s = bstr(buf, len);
    free(buf);
    return ok;
}

/* The socket of a class: abstract "ole32/<uid>/{CLSID}". */
static socklen_t address(const GUID *g, struct sockaddr_un *a)
{
    memset(a, 0, sizeof *a);
    a->sun_family = AF_UNIX;
    int n = snprintf(a->sun_path + 1, sizeof a->sun_path - 1,
        "ole32/%u/{%08X-%04X-%04X-%02X%02X-%02X%02X%02X%02X%02X%02X}", (unsigned)getuid(), g->d1, g->d2, g->d3,
        g->d4[0], g->d4[1], g->d4[2], g->d4[3], g->d4[4], g->d4[5], g->d4[6], g->d4[7]);
    return offsetof(struct sockaddr_un, sun_path) + 1 + n;
}

/* ---- Server side: connections ---- */

static void *serve(void *p)
{
    int fd = (int)(intptr_t)p;
    struct call c = { 0 };
    attach();
    for (;;)
    {
        int ok = get_int(fd, &c.op) && get_int(fd, &c.count) && c.count >= 0 && c.count <= 4;
        for (int i = 0; ok && i < c.count; i++)
            ok = get_bstr(fd, &c.in[i]);
        c.hr = E_FAIL;
        if (ok && (c.op == OP_CREATE) == (c.obj == NULL))
            on_ui(&c);
        ok = ok && put_int(fd, c.hr) && put_bstr(fd, c.out);
        for (int i = 0; i < 4; i++)
            bstr_free(c.in[i]), c.in[i] = NULL;
        bstr_free(c.out), c.out = NULL;
        if (!ok || (c.op == OP_CREATE && c.hr != S_OK))
            break;
    }
    if (c.obj && !shutting_down())
        RELEASE(c.obj);
    close(fd);
    return NULL;
}

static void *accept_loop(void *p)
{
    int lfd = (int)(intptr_t)p, fd;
    pthread_t t;
    while ((fd = accept(lfd, NULL, NULL)) >= 0 || errno == EINTR)
        if (fd >= 0 && pthread_create(&t, NULL, serve, (void *)(intptr_t)fd) == 0)
            pthread_detach(t);
    close(lfd);
    return NULL;
}

static void start_accepting(void)
{
    pthread_t t;
    ui_setup();
    if (reg.fd >= 0 && !reg.accepting && pthread_create(&t, NULL, accept_loop, (void *)(intptr_t)reg.fd) == 0)
    {
        reg.accepting = 1;
        pthread_detach(t);
    }
}

/* One class per process; registering it while another process serves it fails as "already registered". */
HRESULT CoRegisterClassObject(const GUID *clsid, Unk *factory, uint32_t context, uint32_t flags, uint32_t *cookie)
{
    struct sockaddr_un a;
    *cookie = 0;
    int fd = reg.factory ? -1 : socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
    if (fd < 0 || bind(fd, (struct sockaddr *)&a, address(clsid, &a)) != 0 || listen(fd, 16) != 0)
    {
        if (fd >= 0)
            close(fd);
        return CO_E_OBJISREG;
    }
    reg.factory = factory;
    reg.fd = fd;
    ADDREF(factory);
    *cookie = 1;
    if (!(flags & REGCLS_SUSPENDED))
        start_accepting();
    return S_OK;
}

HRESULT CoResumeClassObjects(void)
{
    start_accepting();
    return S_OK;
}

/* Stops new activations; objects already made keep their connections. */
HRESULT CoRevokeClassObject(uint32_t cookie)
{
    if (cookie != 1 || !reg.factory)
        return E_FAIL;
    shutdown(reg.fd, SHUT_RDWR);                          /* ends accept(); the loop closes the socket */
    if (!reg.accepting)
        close(reg.fd);
    RELEASE(reg.factory);
    reg.factory = NULL;
    reg.fd = -1;
    reg.accepting = 0;
    return S_OK;
}

/* ---- Client side: the proxy ---- */

typedef struct
{
    void **vtbl;
    int refs, fd;
    pthread_mutex_t lock;
} Proxy;

/* Sends one request and reads the reply; the reply's string goes to *out. */
static HRESULT request(Proxy *p, int op, BSTR *in, int count, BSTR *out)
{
    int32_t hr = RPC_E_DISCONNECTED;
    BSTR got = NULL;
    pthread_mutex_lock(&p->lock);
    int ok = put_int(p->fd, op) && put_int(p->fd, count);
    for (int i = 0; ok && i < count; i++)
        ok = put_bstr(p->fd, in[i]);
    if (!(ok && get_int(p->fd, &hr) && get_bstr(p->fd, &got)))
        hr = RPC_E_DISCONNECTED;
    pthread_mutex_unlock(&p->lock);
    if (out)
        *out = got;
    else
        bstr_free(got);
    return hr;
}

static uint32_t px_addref(Proxy *p)
{
    return __sync_add_and_fetch(&p->refs, 1);
}

static uint32_t px_release(Proxy *p)
{
    int left = __sync_sub_and_fetch(&p->refs, 1);
    if (left == 0)
    {
        close(p->fd);
        pthread_mutex_destroy(&p->lock);
        free(p);
    }
    return left;
}

/* The proxy is the object for every interface the object has; IUnknown is answered here. */
static HRESULT px_query(Proxy *p, const GUID *iid, void **out)
{
    static const GUID unknown = { 0, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
    BSTR g = bstr(iid, sizeof *iid);
    HRESULT hr = memcmp(iid, &unknown, sizeof *iid) == 0 ? S_OK : request(p, OP_QUERY, &g, 1, NULL);
    bstr_free(g);
    *out = hr == S_OK ? p : NULL;
    if (hr == S_OK)
        px_addref(p);
    return hr == S_OK ? S_OK : E_NOINTERFACE;
}

static HRESULT px_execute(Proxy *p, BSTR verb, BSTR json)
{
    BSTR in[] = { verb, json };
    return request(p, 7, in, 2, NULL);
}

static HRESULT px_record(Proxy *p, BSTR json)
{
    return request(p, 8, &json, 1, NULL);
}

static HRESULT px_error(Proxy *p, BSTR json)
{
    return request(p, 9, &json, 1, NULL);
}

static HRESULT px_attach(Proxy *p, VARIANT listener, BSTR method, BSTR *id)
{
    return request(p, 10, &method, 1, id);
}

static HRESULT px_detach(Proxy *p)
{
    return request(p, 11, NULL, 0, NULL);
}

static HRESULT px_dispatch(Proxy *p)                      /* IDispatch's methods: not carried */
{
    return E_NOTIMPL;
}

static void *px_vtbl[] = { px_query, px_addref, px_release, px_dispatch, px_dispatch, px_dispatch, px_dispatch,
    px_execute, px_record, px_error, px_attach, px_detach };

/* Starts the server of a class from its LocalServer32 command in Mono's file-backed registry (HKCR is
   ClassesRoot under MONO_REGISTRY_PATH, /etc/mono/registry by default; key names in lower case):
   "mono <exe>" for an .exe, else the command through the shell; detached, with no terminal. */
static int start_server(const GUID *g)
{
    char path[4096], text[8192];
    const char *root = getenv("MONO_REGISTRY_PATH");
    snprintf(path, sizeof path,
        "%s/ClassesRoot/clsid/{%08x-%04x-%04x-%02x%02x-%02x%02x%02x%02x%02x%02x}/localserver32/values.xml",
        root ? root : "/etc/mono/registry", g->d1, g->d2, g->d3, g->d4[0], g->d4[1], g->d4[2], g->d4[3], g->d4[4],
        g->d4[5], g->d4[6], g->d4[7]);
    FILE *f = fopen(path, "r");
    size_t n = f ? fread(text, 1, sizeof text - 1, f) : 0;
    if (f)
        fclose(f);
    text[n] = 0;
    char *cmd = strstr(text, "name=\"\"");
    cmd = cmd ? strchr(cmd, '>') : NULL;
    char *end = cmd ? strstr(++cmd, "</value>") : NULL;
    if (end && *cmd == '"' && end > cmd + 1 && end[-1] == '"')
        cmd++, end--;
    if (!end || end == cmd)
        return 0;
    *end = 0;
    if (fork() == 0)
    {
        setsid();
        int null = open("/dev/null", O_RDWR);
        dup2(null, 0), dup2(null, 1), dup2(null, 2);
        if (end - cmd > 4 && strcasecmp(end - 4, ".exe") == 0)
            execlp("mono", "mono", cmd, (char *)NULL);
        else
            execl("/bin/sh", "sh", "-c", cmd, (char *)NULL);
        _exit(127);
    }
    return 1;
}

static int dial(const GUID *clsid)
{
    struct sockaddr_un a;
    int fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
    if (fd >= 0 && connect(fd, (struct sockaddr *)&a, address(clsid, &a)) != 0)
    {
        close(fd);
        fd = -1;
    }
    return fd;
}

/* Connects to the class's server, starting it when nobody serves it (waiting up to 30 s for it). */
HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
    *out = NULL;
    int fd = dial(clsid);
    if (fd < 0)
    {
        if (!start_server(clsid))
            return REGDB_E_CLASSNOTREG;
        for (int i = 0; i < 300 && (fd = dial(clsid)) < 0; i++)
            usleep(100000);
        if (fd < 0)
            return CO_E_SERVER_EXEC_FAILURE;
    }
    Proxy *p = calloc(1, sizeof *p);
    p->vtbl = px_vtbl;
    p->refs = 1;
    p->fd = fd;
    pthread_mutex_init(&p->lock, NULL);
    BSTR g = bstr(iid, sizeof *iid);
    HRESULT hr = request(p, OP_CREATE, &g, 1, NULL);
    bstr_free(g);
    if (hr == S_OK)
        *out = p;
    else
        px_release(p);
    return hr;
}

/* ---- kernel32 and user32 ---- */

uint32_t GetCurrentThreadId(void)
{
    return (uint32_t)syscall(SYS_gettid);
}

/* WM_QUIT goes to the queue of Mono's WinForms UI thread (whose message loop owns the driver's foster window,
   whichever thread posts it) and ends its Application.Run. */
int PostThreadMessage(uint32_t thread, uint32_t msg, uintptr_t wparam, intptr_t lparam)
{
    int32_t code = (int32_t)wparam, threw = 1;
    void *args[] = { &code };
    if (msg == WM_QUIT)
        invoke(forms("XplatUI", "PostQuitMessage", 1), NULL, args, &threw);
    return !threw;
}

/* The WinForms control of a window handle, or NULL. */
static void *control(void *hwnd)
{
    void *args[] = { &hwnd };
    return invoke(forms("Control", "FromHandle", 1), NULL, args, NULL);
}

int GetClientRect(void *hwnd, int32_t rect[4])
{
    void *c = control(hwnd), *size = c ? invoke(forms("Control", "get_ClientSize", 0), c, NULL, NULL) : NULL;
    rect[0] = rect[1] = rect[2] = rect[3] = 0;
    if (size)
        memcpy(rect + 2, unbox(size), 8);
    return size != NULL;
}

/* Reparents the window in Mono's driver, as Win32 does (the control's own Parent stays); returns the old parent. */
void *SetParent(void *child, void *parent)
{
    uint8_t owner = 0;
    void *args[] = { &child, &owner };
    if (!control(child))
        return NULL;
    void *old = invoke(forms("XplatUI", "GetParent", 2), NULL, args, NULL);
    args[1] = &parent;
    invoke(forms("XplatUI", "SetParent", 2), NULL, args, NULL);
    return old ? *(void **)unbox(old) : NULL;
}

int MoveWindow(void *hwnd, int32_t x, int32_t y, int32_t width, int32_t height, int repaint)
{
    int threw = 1;
    void *c = control(hwnd), *args[] = { &x, &y, &width, &height };
    if (c)
        invoke(forms("Control", "SetBounds", 4), c, args, &threw);
    return !threw;
}

/* Shows or hides the window's control (SW_HIDE is 0, any other command shows); returns whether it was visible. */
int ShowWindow(void *hwnd, int32_t command)
{
    uint8_t visible = command != 0;
    void *c = control(hwnd), *args[] = { &visible };
    void *was = c ? invoke(forms("Control", "get_Visible", 0), c, NULL, NULL) : NULL;
    if (c)
        invoke(forms("Control", "set_Visible", 1), c, args, NULL);
    return was && *(uint8_t *)unbox(was);
}
