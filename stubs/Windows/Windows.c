/*
 * Stand-in for the Windows libraries that the project's DllImports name and Mono does not provide: user32, the kernel32
 * entries outside Mono's own map, shell32, the gdi32 entries libgdiplus lacks, uxtheme, comctl32, dwmapi, shcore, psapi
 * and wininet. Only the entry points that the programs' starts and jobs reach are here; the others are missing, as on a
 * Windows without them.
 * It answers as a desktop whose only windows are this process's Windows Forms windows and the sidebar engine's SWT
 * windows. Under Mono the former are kept by Windows Forms itself (System.Windows.Forms.XplatUI and Hwnd), the latter
 * by the Eclipse stand-in's Display, so the window calls go there through Mono's embedding API: messages reach the
 * windows' own WndProc code, and a handle neither knows names no window (IsWindow false, an empty rectangle, messages
 * answered 0). The desktop is Windows Forms' root, handle 0; FindWindow and FindWindowEx also find the windows of the
 * other processes on the same X display, which WM_SETTEXT reaches (see "the desktop's other processes"). Message names are registered from 0xC000 up; a message
 * sent to another thread's window waits until that thread takes it, in its message loop or in a wait, as on Windows;
 * keyboard hooks see the keystrokes keybd_event makes on their thread. Events and waits work within the process, and
 * cookies are kept in a store of the process.
 * Mono binds it to the declarations through the dllmap entries of Harmony.dll.config and the programs' .config files;
 * .ci/run builds it with the C compiler.
 */
#include <dirent.h>
#include <errno.h>
#include <pthread.h>
#include <signal.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/syscall.h>
#include <sys/un.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>

typedef uint16_t wchar;
typedef intptr_t LRESULT;
typedef int BOOL;
typedef struct { int left, top, right, bottom; } RECT;
typedef struct _MonoObject MonoObject;

/* Mono's embedding API, exported by the mono program that loads this library. */
extern void *mono_image_loaded(const char *name);
extern void *mono_class_from_name(void *image, const char *name_space, const char *name);
extern void *mono_class_get_method_from_name(void *klass, const char *name, int param_count);
extern void *mono_class_get_parent(void *klass);
extern void *mono_class_get_field_from_name(void *klass, const char *name);
extern void *mono_class_vtable(void *domain, void *klass);
extern void *mono_domain_get(void);
extern MonoObject *mono_runtime_invoke(void *method, void *obj, void **params, MonoObject **exc);
extern void *mono_object_get_class(MonoObject *obj);
extern void *mono_object_get_virtual_method(MonoObject *obj, void *method);
extern void *mono_object_unbox(MonoObject *obj);
extern void mono_field_get_value(MonoObject *obj, void *field, void *value);
extern void mono_field_static_get_value(void *vtable, void *field, void *value);
extern wchar *mono_string_chars(MonoObject *string);
extern int mono_string_length(MonoObject *string);
extern void *mono_threads_enter_gc_unsafe_region(void **stackdata);
extern MonoObject *mono_thread_current(void);
extern MonoObject *mono_object_new(void *domain, void *klass);
extern void mono_runtime_object_init(MonoObject *obj);
extern void mono_field_set_value(MonoObject *obj, void *field, void *value);
extern void *mono_class_get_nested_types(void *klass, void **iter);
extern const char *mono_class_get_name(void *klass);
extern void *mono_class_get_type(void *klass);
extern MonoObject *mono_type_get_object(void *domain, void *type);
extern MonoObject *mono_method_get_object(void *domain, void *method, void *klass);
extern void *mono_get_corlib(void);
extern void *mono_get_object_class(void);
extern void *mono_get_intptr_class(void);
extern MonoObject *mono_array_new(void *domain, void *element_class, uintptr_t n);
extern char *mono_array_addr_with_size(MonoObject *array, int size, uintptr_t index);
extern void mono_gc_wbarrier_set_arrayref(MonoObject *array, void *slot, MonoObject *value);
extern MonoObject *mono_value_box(void *domain, void *klass, void *value);
extern uintptr_t mono_array_length(MonoObject *array);
extern MonoObject *mono_string_new_utf16(void *domain, const wchar *text, int length);
extern void *mono_method_desc_new(const char *name, int include_namespace);
extern void *mono_method_desc_search_in_class(void *desc, void *klass);
extern void mono_method_desc_free(void *desc);
extern void mono_threads_exit_gc_unsafe_region(void *cookie, void **stackdata);
extern uint32_t mono_gchandle_new(MonoObject *obj, int pinned);
extern MonoObject *mono_gchandle_get_target(uint32_t gchandle);
extern void mono_gchandle_free(uint32_t gchandle);
extern void *mono_get_root_domain(void);
extern MonoObject *mono_thread_attach(void *domain);
extern void mono_thread_detach(MonoObject *thread);
extern int mono_domain_get_id(void *domain);
extern void *mono_domain_get_by_id(int id);
extern int mono_domain_set(void *domain, int force);

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* ---- UTF-16 strings ---- */

static wchar lower(wchar c) { return c >= 'A' && c <= 'Z' ? c + 32 : c; }

static size_t wcslen16(const wchar *s)
{
    size_t n = 0;
    while (s && s[n]) n++;
    return n;
}

static wchar *wcsdup16(const wchar *s)
{
    size_t n = wcslen16(s) + 1;
    return s ? memcpy(malloc(n * sizeof(wchar)), s, n * sizeof(wchar)) : NULL;
}

static int wcseq(const wchar *a, const wchar *b)
{
    while (*a && *a == *b) a++, b++;
    return *a == *b;
}

static int wcsieq(const wchar *a, const wchar *b)
{
    while (*a && lower(*a) == lower(*b)) a++, b++;
    return lower(*a) == lower(*b);
}

/* ---- Windows Forms' windows, through Mono ---- */

/* A P/Invoke call leaves its thread where the collector may move objects under native code; the calls below hold
   references to Windows Forms' objects, so they run in a region where the collector sees and keeps them. */
#define IN_FORMS(statement) do { void *stack_, *cookie_ = mono_threads_enter_gc_unsafe_region(&stack_); statement; \
    mono_threads_exit_gc_unsafe_region(cookie_, &stack_); } while (0)

#define UNBOX(type, object) (*(type *)mono_object_unbox(object))

static MonoObject *call(MonoObject *obj, void *method, void **args)
{
    MonoObject *exc = NULL, *result = mono_runtime_invoke(obj ? mono_object_get_virtual_method(obj, method) : method, obj, args, &exc);
    return exc ? NULL : result;
}

static void *forms_class(const char *klass)
{
    void *image = mono_image_loaded("System.Windows.Forms");
    return image ? mono_class_from_name(image, "System.Windows.Forms", klass) : NULL;
}

/* A static member of a Windows Forms class; NULL when it returns nothing or throws. */
static MonoObject *forms(const char *klass, const char *method, int argc, void **args)
{
    void *c = forms_class(klass), *m = c ? mono_class_get_method_from_name(c, method, argc) : NULL;
    return m ? call(NULL, m, args) : NULL;
}

/* An instance member that obj's class or one of its bases declares, as obj's class overrides it. */
static MonoObject *invoke(MonoObject *obj, const char *method, int argc, void **args)
{
    void *c, *m = NULL;
    for (c = obj ? mono_object_get_class(obj) : NULL; c && !(m = mono_class_get_method_from_name(c, method, argc)); c = mono_class_get_parent(c));
    return m ? call(obj, m, args) : NULL;
}

/* A field of obj, copied to value. */
static void field(MonoObject *obj, const char *name, void *value)
{
    void *f = obj ? mono_class_get_field_from_name(mono_object_get_class(obj), name) : NULL;
    if (f) mono_field_get_value(obj, f, value);
}

/* Copies a .NET string into a buffer of size characters; the count copied. */
static int copy_string(MonoObject *string, wchar *buffer, int size)
{
    int n = string ? mono_string_length(string) : 0;
    if (!buffer || size <= 0) return 0;
    if (n >= size) n = size - 1;
    memcpy(buffer, n ? mono_string_chars(string) : buffer, n * sizeof(wchar));
    buffer[n] = 0;
    return n;
}

/* Copies an ASCII name into a buffer of size characters; the count copied. */
static int ascii(const char *name, wchar *buffer, int size)
{
    int n = 0;
    for (; buffer && name[n] && n < size - 1; n++) buffer[n] = (wchar)name[n];
    if (buffer && size > 0) buffer[n] = 0;
    return n;
}

/* Windows Forms' record of the window (Hwnd), or NULL for a handle that names none: a destroyed window, or one whose
   thread has ended (Windows destroys a thread's windows then; Windows Forms keeps them, and their messages would wait). */
static MonoObject *window(intptr_t hwnd)
{
    void *args[] = { &hwnd };
    MonoObject *w = hwnd ? forms("Hwnd", "ObjectFromHandle", 1, args) : NULL, *queue = NULL, *thread = NULL, *alive = NULL;
    char zombie = 0;
    field(w, "zombie", &zombie);
    field(w, "queue", &queue);
    field(queue, "thread", &thread);
    return w && !zombie && (!thread || ((alive = invoke(thread, "get_IsAlive", 0, NULL)) && UNBOX(char, alive))) ? w : NULL;
}

static intptr_t handle_of(MonoObject *hwnd)
{
    MonoObject *handle = hwnd ? invoke(hwnd, "get_Handle", 0, NULL) : NULL;
    return handle ? UNBOX(intptr_t, handle) : 0;
}

static MonoObject *swt_display(void);
static MonoObject *swt_widget(intptr_t hwnd);
static int is_a(MonoObject *obj, const char *klass);
static int swt_handles(MonoObject *widgets, intptr_t *list, int max);

/* The windows whose parent is the given one (0: the top-level windows), at most max of them, from Windows Forms'
   table of windows (Hwnd.windows, which holds each window under its client and its frame handle, and a destroyed one
   until its last message). */
static int forms_children(intptr_t parent, intptr_t *list, int max)
{
    void *c = forms_class("Hwnd");
    MonoObject *table = NULL, *entries, *more, *hwnd, *key, *up;
    int count = 0;
    if (c) mono_field_static_get_value(mono_class_vtable(mono_domain_get(), c), mono_class_get_field_from_name(c, "windows"), &table);
    entries = table ? invoke(invoke(table, "Clone", 0, NULL), "GetEnumerator", 0, NULL) : NULL;
    while (count < max && entries && (more = invoke(entries, "MoveNext", 0, NULL)) && UNBOX(char, more))
    {
        intptr_t handle = handle_of(hwnd = invoke(entries, "get_Value", 0, NULL));
        up = NULL;
        field(hwnd, "parent", &up);
        if ((key = invoke(entries, "get_Key", 0, NULL)) && UNBOX(intptr_t, key) == handle && window(handle) && handle_of(up) == parent)
            list[count++] = handle;
    }
    return count;
}

static MonoObject *new_forms(const char *klass)
{
    MonoObject *obj = mono_object_new(mono_domain_get(), forms_class(klass));
    mono_runtime_object_init(obj);
    return obj;
}

static void set_field(MonoObject *obj, const char *name, void *value)
{
    mono_field_set_value(obj, mono_class_get_field_from_name(mono_object_get_class(obj), name), value);
}

static int thread_id(MonoObject *thread)
{
    MonoObject *id = thread ? invoke(thread, "get_ManagedThreadId", 0, NULL) : NULL;
    return id ? UNBOX(int, id) : 0;
}

/* A message to a window of another thread waits, as on Windows, among the messages sent to that thread until the
   thread takes it: in its message loop, which a call handed to its Windows Forms queue wakes for them (as Control.Invoke
   does, XplatUI.SendAsyncMethod), or in a wait that takes sent messages (a PeekMessage, its own SendMessage to another
   thread). The sender waits for the window procedure's result, as Windows' SendMessage waits (Windows Forms' own
   SendMessage returns at once). */
typedef struct Sent { intptr_t hwnd, wparam, lparam; int msg, thread, taken; uint32_t result; struct Sent *next; } Sent;
static Sent *sent;

/* Delivers the messages other threads sent to the calling thread's windows; the count delivered. */
static int deliver_sent(void)
{
    int me = thread_id(mono_thread_current()), count = 0, msg;
    intptr_t hwnd, wparam, lparam, value;
    Sent *s;
    MonoObject *result, *answer;
    for (;; count++)
    {
        pthread_mutex_lock(&lock);
        for (s = sent; s && (s->thread != me || s->taken); s = s->next);
        if (s) s->taken = 1, hwnd = s->hwnd, msg = s->msg, wparam = s->wparam, lparam = s->lparam, result = mono_gchandle_get_target(s->result);
        pthread_mutex_unlock(&lock);
        if (!s) return count;
        void *args[] = { &hwnd, &msg, &wparam, &lparam };
        answer = call(NULL, mono_class_get_method_from_name(forms_class("NativeWindow"), "WndProc", 4), args);
        value = answer ? UNBOX(intptr_t, answer) : 0;
        invoke(result, "Complete", 1, (void *[]){ mono_value_box(mono_domain_get(), mono_get_intptr_class(), &value) });
    }
}

static void deliver(void) { IN_FORMS(deliver_sent()); }

static MonoObject *send_across(MonoObject *thread, intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    void *domain = mono_domain_get(), *corlib = mono_get_corlib(), *d = mono_method_desc_new(":WaitOne(int)", 0);
    void *wait = mono_method_desc_search_in_class(d, mono_class_from_name(corlib, "System.Threading", "WaitHandle"));
    intptr_t wake = (intptr_t)deliver;
    int slice = 10;
    MonoObject *result = new_forms("AsyncMethodResult"), *data = new_forms("AsyncMethodData"), *done, *alive;
    void *method[] = { &wake, mono_type_get_object(domain, mono_class_get_type(mono_class_from_name(corlib, "System.Threading", "ThreadStart"))) };
    Sent s = { hwnd, wparam, lparam, msg, thread_id(thread), 0, mono_gchandle_new(result, 0), NULL }, **p;
    mono_method_desc_free(d);
    pthread_mutex_lock(&lock);
    s.next = sent, sent = &s;
    pthread_mutex_unlock(&lock);
    set_field(data, "Handle", &hwnd);
    set_field(data, "Method", call(NULL, mono_class_get_method_from_name(mono_class_from_name(corlib, "System.Runtime.InteropServices", "Marshal"), "GetDelegateForFunctionPointer", 2), method));
    forms("XplatUI", "SendAsyncMethod", 1, (void *[]){ data });
    /* A thread that ends before it takes the message leaves it: the sender gets 0, as on Windows. */
    while (!((done = invoke(result, "get_IsCompleted", 0, NULL)) && UNBOX(char, done)))
        if (deliver_sent()) continue;
        else if (!s.taken && !((alive = invoke(thread, "get_IsAlive", 0, NULL)) && UNBOX(char, alive))) break;
        else call(invoke(result, "get_AsyncWaitHandle", 0, NULL), wait, (void *[]){ &slice });
    pthread_mutex_lock(&lock);
    for (p = &sent; *p != &s; p = &(*p)->next);
    *p = s.next;
    pthread_mutex_unlock(&lock);
    mono_gchandle_free(s.result);
    return (done = invoke(result, "get_IsCompleted", 0, NULL)) && UNBOX(char, done) ? invoke(result, "EndInvoke", 0, NULL) : NULL;
}

/* ---- the sidebar engine's windows ---- */

/* The sidebar engine's windows are the widgets of the Eclipse stand-in's SWT (stubs/Eclipse), kept by its Display:
   they are on this desktop too, under SWT's handles. A Text is of Windows' edit class ("Edit") and takes its text
   (WM_SETTEXT) on the engine's UI thread, the thread that made it. */

static void *eclipse_class(const char *name)
{
    void *image = mono_image_loaded("Eclipse");
    return image ? mono_class_from_name(image, "org.eclipse.swt.widgets", name) : NULL;
}

/* The application domains whose engine has a display (by id): the other processes' questions are answered in them. */
static int engine_domains[8], engine_domain_count;

static MonoObject *swt_display(void)
{
    void *c = eclipse_class("Display"), *m = c ? mono_class_get_method_from_name(c, "existingDefault", 0) : NULL;
    MonoObject *display = m ? call(NULL, m, NULL) : NULL;
    int id = mono_domain_get_id(mono_domain_get()), i;
    pthread_mutex_lock(&lock);
    for (i = 0; display && i < engine_domain_count && engine_domains[i] != id; i++);
    if (display && i == engine_domain_count && i < 8) engine_domains[engine_domain_count++] = id;
    pthread_mutex_unlock(&lock);
    return display;
}

/* The engine's widget with the handle, or NULL. */
static MonoObject *swt_widget(intptr_t hwnd)
{
    int64_t handle = hwnd;
    void *args[] = { &handle };
    MonoObject *display = hwnd > 0 ? swt_display() : NULL, *widget = display ? invoke(display, "findWidget", 1, args) : NULL, *disposed;
    return widget && (disposed = invoke(widget, "isDisposed", 0, NULL)) && !UNBOX(char, disposed) ? widget : NULL;
}

static int is_a(MonoObject *obj, const char *klass)
{
    void *c;
    for (c = mono_object_get_class(obj); c && strcmp(mono_class_get_name(c), klass); c = mono_class_get_parent(c));
    return c != NULL;
}

/* The handles of an array of SWT widgets (Display.getShells, Composite.getChildren). */
static int swt_handles(MonoObject *widgets, intptr_t *list, int max)
{
    int i, count = 0, n = widgets ? (int)mono_array_length(widgets) : 0;
    for (i = 0; i < n && count < max; i++)
    {
        int64_t handle = 0;
        field(*(MonoObject **)mono_array_addr_with_size(widgets, sizeof(void *), i), "handle", &handle);
        list[count++] = (intptr_t)handle;
    }
    return count;
}

static MonoObject *desc_call(void *klass, const char *desc, void **args)
{
    void *d = mono_method_desc_new(desc, 0), *m = mono_method_desc_search_in_class(d, klass);
    mono_method_desc_free(d);
    return m ? call(NULL, m, args) : NULL;
}

/* A java.lang.Runnable that calls obj.method(arg): a compiled lambda (System.Linq.Expressions) made a Runnable by
   ikvm.runtime.Delegates.toRunnable. */
static MonoObject *runnable(MonoObject *obj, void *method, MonoObject *arg)
{
    void *domain = mono_domain_get(), *iter = NULL, *type, *expression = mono_class_from_name(mono_image_loaded("System.Core"), "System.Linq.Expressions", "Expression");
    void *delegates = mono_class_from_name(mono_image_loaded("Java"), "ikvm.runtime", "Delegates");
    MonoObject *value[] = { arg }, *target[] = { obj }, *args = mono_array_new(domain, expression, 1), *lambda;
    while ((type = mono_class_get_nested_types(delegates, &iter)) && strcmp(mono_class_get_name(type), "RunnableDelegate"));
    mono_gc_wbarrier_set_arrayref(args, mono_array_addr_with_size(args, sizeof(void *), 0), desc_call(expression, ":Constant(object)", (void **)value));
    void *call_args[] = { desc_call(expression, ":Constant(object)", (void **)target), mono_method_get_object(domain, method, NULL), args };
    void *lambda_args[] = { mono_type_get_object(domain, mono_class_get_type(type)),
        desc_call(expression, ":Call(Expression,MethodInfo,Expression[])", call_args),
        mono_array_new(domain, mono_class_from_name(mono_image_loaded("System.Core"), "System.Linq.Expressions", "ParameterExpression"), 0) };
    lambda = desc_call(expression, ":Lambda(Type,Expression,ParameterExpression[])", lambda_args);
    void *compiled[] = { lambda ? invoke(lambda, "Compile", 0, NULL) : NULL };
    return compiled[0] ? call(NULL, mono_class_get_method_from_name(delegates, "toRunnable", 1), compiled) : NULL;
}

/* WM_SETTEXT to an engine Text: its setText runs on the engine's UI thread. */
static LRESULT swt_set_text(MonoObject *text, const wchar *value)
{
    void *m = mono_class_get_method_from_name(eclipse_class("Text"), "setText", 1);
    void *args[] = { runnable(text, m, mono_string_new_utf16(mono_domain_get(), value, (int)wcslen16(value))) };
    if (args[0]) invoke(swt_display(), "asyncExec", 1, args);
    return args[0] != NULL;
}

/* The engine's windows put into another window (SetParent), as the sidebar's shell is put into the add-in's panel, and
   Windows Forms windows put into an engine window, as the browser host's browser is put into the sidebar's panel. */
typedef struct Adopted { intptr_t child, parent; struct Adopted *next; } Adopted;
static Adopted *adopted;

static Adopted *adoption(intptr_t child)
{
    Adopted *a;
    for (a = adopted; a && a->child != child; a = a->next);
    return a;
}

/* The windows whose parent is the given one (0: the top-level windows): Windows Forms' and the engine's. */
static int children(intptr_t parent, intptr_t *list, int max)
{
    MonoObject *widget = parent ? swt_widget(parent) : NULL, *display;
    int n, i, m;
    Adopted *a;
    if (widget)
    {
        n = is_a(widget, "Composite") ? swt_handles(invoke(widget, "getChildren", 0, NULL), list, max) : 0;
        pthread_mutex_lock(&lock);
        for (m = n, a = adopted; a && m < max; a = a->next)
            if (a->parent == parent) list[m++] = a->child;
        pthread_mutex_unlock(&lock);
        for (i = n; i < m; i++)
            if (window(list[i])) list[n++] = list[i];
        return n;
    }
    n = forms_children(parent, list, max);
    return parent || !(display = swt_display()) ? n : n + swt_handles(invoke(display, "getShells", 0, NULL), list + n, max - n);
}

static BOOL is_window(intptr_t hwnd) { return window(hwnd) || swt_widget(hwnd); }

static LRESULT send_message(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    void *args[] = { &hwnd, &msg, &wparam, &lparam };
    MonoObject *hwnd_object = window(hwnd), *queue = NULL, *thread = NULL, *result = NULL, *widget;
    if (!hwnd_object && (widget = swt_widget(hwnd)))
        return msg == 0x000C && is_a(widget, "Text") ? swt_set_text(widget, (const wchar *)lparam) : 0;
    field(hwnd_object, "queue", &queue);
    field(queue, "thread", &thread);
    if (hwnd_object)
        result = thread && thread != mono_thread_current() ? send_across(thread, hwnd, msg, wparam, lparam) : forms("XplatUI", "SendMessage", 4, args);
    return result ? UNBOX(intptr_t, result) : 0;
}

static BOOL post_message(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    void *args[] = { &hwnd, &msg, &wparam, &lparam };
    MonoObject *result = window(hwnd) ? forms("XplatUI", "PostMessage", 4, args) : NULL;
    return result && UNBOX(char, result);
}

/* A window's class is the one its Windows Forms control is created with; an engine Text's is "Edit", a Composite's (a
   Shell's too) SWT's own window class "SWT_Window0", another engine widget's its SWT class. */
static int class_name(intptr_t hwnd, wchar *buffer, int size)
{
    void *args[] = { &hwnd };
    MonoObject *widget = window(hwnd) ? NULL : swt_widget(hwnd);
    if (widget)
    {
        const char *name = is_a(widget, "Text") ? "Edit" : is_a(widget, "Composite") ? "SWT_Window0" : mono_class_get_name(mono_object_get_class(widget));
        return ascii(name, buffer, size);
    }
    MonoObject *control = window(hwnd) ? forms("Control", "FromHandle", 1, args) : NULL;
    MonoObject *params = control ? invoke(control, "get_CreateParams", 0, NULL) : NULL;
    return copy_string(params ? invoke(params, "get_ClassName", 0, NULL) : NULL, buffer, size);
}

static int window_text(intptr_t hwnd, wchar *buffer, int size)
{
    MonoObject *text = NULL, *widget = window(hwnd) ? NULL : swt_widget(hwnd);
    void *args[] = { &hwnd, &text };
    if (widget && (is_a(widget, "Decorations") || is_a(widget, "Text"))) text = invoke(widget, "getText", 0, NULL);
    if (window(hwnd)) forms("XplatUI", "GetText", 2, args);
    return copy_string(text, buffer, size);
}

/* The parent of a child window, and (with_owner) the owner of an owned one. */
static intptr_t parent_or_owner(intptr_t hwnd, char with_owner)
{
    void *args[] = { &hwnd, &with_owner };
    MonoObject *result = window(hwnd) ? forms("XplatUI", "GetParent", 2, args) : NULL;
    intptr_t up = result ? UNBOX(intptr_t, result) : 0;
    Adopted *a;
    if (!up && (result || swt_widget(hwnd)))
    {
        pthread_mutex_lock(&lock);
        a = adoption(hwnd);
        up = a ? a->parent : 0;
        pthread_mutex_unlock(&lock);
    }
    return up;
}

static intptr_t parent_of(intptr_t hwnd) { return parent_or_owner(hwnd, 1); }

static BOOL flag(const char *method, intptr_t hwnd)
{
    void *args[] = { &hwnd };
    MonoObject *result = window(hwnd) ? forms("XplatUI", method, 1, args) : NULL;
    return result && UNBOX(char, result);
}

/* The window's place on the screen; empty for a window that is not there. */
static BOOL window_rect(intptr_t hwnd, RECT *rect)
{
    int x = 0, y = 0, width = 0, height = 0, client_width, client_height;
    intptr_t parent = parent_of(hwnd);
    char toplevel = !parent;
    void *args[] = { &hwnd, &toplevel, &x, &y, &width, &height, &client_width, &client_height }, *to_screen[] = { &parent, &x, &y };
    BOOL known = window(hwnd) != NULL;
    if (known) forms("XplatUI", "GetWindowPos", 8, args);
    if (known && parent) forms("XplatUI", "ClientToScreen", 3, to_screen);
    rect->left = x, rect->top = y, rect->right = x + width, rect->bottom = y + height;
    return known;
}

static BOOL screen_to_client(intptr_t hwnd, int *point)
{
    void *args[] = { &hwnd, &point[0], &point[1] };
    return window(hwnd) && (forms("XplatUI", "ScreenToClient", 3, args), 1);
}

/* The engine's windows made topmost (SetWindowPos after HWND_TOPMOST, until HWND_NOTOPMOST): their extended style has
   WS_EX_TOPMOST. */
static intptr_t topmost[64];
static int topmost_count;

static BOOL is_topmost(intptr_t hwnd)
{
    int i;
    pthread_mutex_lock(&lock);
    for (i = 0; i < topmost_count && topmost[i] != hwnd; i++);
    pthread_mutex_unlock(&lock);
    return hwnd && i < topmost_count;
}

static void set_topmost(intptr_t hwnd, BOOL on)
{
    int i;
    pthread_mutex_lock(&lock);
    for (i = 0; i < topmost_count && topmost[i] != hwnd; i++);
    if (!on && i < topmost_count) topmost[i] = topmost[--topmost_count];
    else if (on && i == topmost_count && topmost_count < 64) topmost[topmost_count++] = hwnd;
    pthread_mutex_unlock(&lock);
}

/* Moves, sizes, orders, shows or hides the window as the SWP_ flags say; an engine window is only made topmost or not. */
static BOOL set_window_pos(intptr_t hwnd, intptr_t after, int x, int y, int cx, int cy, unsigned flags)
{
    RECT now;
    char top = after == 0, bottom = after == 1, visible = (flags & 0x40) != 0, activate = !(flags & 0x10);
    void *pos[] = { &hwnd, &x, &y, &cx, &cy }, *order[] = { &hwnd, &after, &top, &bottom }, *show[] = { &hwnd, &visible, &activate };
    intptr_t parent = parent_of(hwnd);
    if (!window(hwnd) && swt_widget(hwnd))
    {
        if (after == -1 || after == -2) set_topmost(hwnd, after == -1);
        return 1;
    }
    if (!window_rect(hwnd, &now)) return 0;
    if (parent) screen_to_client(parent, &now.left);
    if (flags & 2) x = now.left, y = now.top;
    if (flags & 1) cx = now.right - now.left, cy = now.bottom - now.top;
    if ((flags & 3) != 3) forms("XplatUI", "SetWindowPos", 5, pos);
    if (!(flags & 4)) forms("XplatUI", "SetZOrder", 4, order);
    if ((flags & 0xC0) && visible != flag("IsVisible", hwnd)) forms("XplatUI", "SetVisible", 3, show);
    return 1;
}

/* The next child of parent after the given one with that class and title (NULL: any). */
static intptr_t find_window(intptr_t parent, intptr_t after, const wchar *klass, const wchar *title)
{
    intptr_t list[1024];
    wchar name[256];
    int i = 0, n = parent && !is_window(parent) ? 0 : children(parent, list, 1024);
    while (after && i < n && list[i++] != after);
    for (; i < n; i++)
        if ((!klass || (class_name(list[i], name, 256), wcseq(name, klass))) && (!title || (window_text(list[i], name, 256), wcseq(name, title))))
            return list[i];
    return 0;
}

/* The window with the keyboard focus when it is one of the calling thread's windows, else 0: Windows Forms keeps one
   focus window for all its threads (XplatUI.GetFocus), Windows one for each thread. */
static intptr_t focus_window(void)
{
    MonoObject *focus = forms("XplatUI", "GetFocus", 0, NULL), *queue = NULL, *thread = NULL;
    intptr_t hwnd = focus ? UNBOX(intptr_t, focus) : 0;
    field(window(hwnd), "queue", &queue);
    field(queue, "thread", &thread);
    return thread && thread == mono_thread_current() ? hwnd : 0;
}

/* GWL_STYLE and GWL_EXSTYLE: the styles the window was created with (and WS_EX_TOPMOST for an engine window made so). */
static int window_long(intptr_t hwnd, int index)
{
    int value = 0;
    if (index == -16 || index == -20) field(window(hwnd), index == -16 ? "initial_style" : "initial_ex_style", &value);
    return index == -20 && is_topmost(hwnd) ? value | 0x8 : value;
}

/* ---- the desktop's other processes ---- */

/* Windows' desktop is shared by the programs of the session: FindWindow finds another program's windows and a message
   reaches them. Here a process knows its own windows, each in the application domain that made it, so each process
   answers the other processes on the same desktop (X display), in each of its domains with an engine's display (that
   engine's windows and the domain's Windows Forms windows), through a socket of its own in the desktop's folder,
   /tmp/.windows-<uid>/<display>.<pid>: which of its windows below one of its own (0: the top-level ones) has a class and
   title, and WM_SETTEXT to one of them. A window of another process has a handle here (from 0x7E000000 up) that names
   the process and its handle there. */
typedef struct { char op; int msg; intptr_t parent, after; wchar klass[256], text[512]; } Ask;
typedef struct Remote { intptr_t handle, hwnd; int pid; struct Remote *next; } Remote;
static Remote *remotes;
static intptr_t next_remote = 0x7E000000;

static void desktop_path(struct sockaddr_un *addr, int pid)
{
    const char *display = getenv("DISPLAY");
    addr->sun_family = AF_UNIX;
    snprintf(addr->sun_path, sizeof addr->sun_path, "/tmp/.windows-%d/%s.%d", (int)getuid(), display ? display : "", pid);
}

static Remote *remote(intptr_t handle)
{
    Remote *r;
    pthread_mutex_lock(&lock);
    for (r = remotes; r && r->handle != handle; r = r->next);
    pthread_mutex_unlock(&lock);
    return r;
}

static intptr_t remote_handle(int pid, intptr_t hwnd)
{
    Remote *r;
    pthread_mutex_lock(&lock);
    for (r = remotes; r && (r->pid != pid || r->hwnd != hwnd); r = r->next);
    if (!r) r = calloc(1, sizeof *r), r->handle = next_remote++, r->hwnd = hwnd, r->pid = pid, r->next = remotes, remotes = r;
    pthread_mutex_unlock(&lock);
    return r->handle;
}

/* Answers one question in the domain of the slot (a window's handle there carries its slot above 32 bits). */
static intptr_t answer(Ask *ask, int slot)
{
    intptr_t result, mask = 0xFFFFFFFF;
    void *domain = slot < engine_domain_count ? mono_domain_get_by_id(engine_domains[slot]) : NULL;
    if (!domain || !mono_domain_set(domain, 0)) return 0;
    IN_FORMS(result = ask->op == 'F' ? find_window(ask->parent & mask, ask->after & mask, *ask->klass ? ask->klass : NULL, *ask->text ? ask->text : NULL)
                                     : send_message(ask->parent & mask, ask->msg, 0, (intptr_t)ask->text));
    return result && ask->op == 'F' ? result | (intptr_t)slot << 32 : result;
}

/* Answers one process's question on a thread of its own, the runtime's while it answers: a question below a window of
   this process in that window's domain, another in each engine's domain until one answers. */
static void *answer_one(void *connection)
{
    int client = (int)(intptr_t)connection, slot;
    struct timeval wait = { 2, 0 };
    intptr_t result = 0;
    MonoObject *thread;
    Ask ask;
    setsockopt(client, SOL_SOCKET, SO_RCVTIMEO, &wait, sizeof wait);
    if (recv(client, &ask, sizeof ask, MSG_WAITALL) == sizeof ask)
    {
        thread = mono_thread_attach(mono_get_root_domain());
        if (ask.parent) result = answer(&ask, (int)(ask.parent >> 32));
        else for (slot = 0; !result && slot < engine_domain_count; slot++) result = answer(&ask, slot);
        mono_domain_set(mono_get_root_domain(), 0);
        mono_thread_detach(thread);
        send(client, &result, sizeof result, MSG_NOSIGNAL);
    }
    close(client);
    return NULL;
}

/* Takes the other processes' questions, each answered on a thread of its own. */
static void *answer_others(void *unused)
{
    struct sockaddr_un addr = { 0 };
    int server = socket(AF_UNIX, SOCK_STREAM, 0), client;
    pthread_t thread;
    desktop_path(&addr, getpid());
    *strrchr(addr.sun_path, '/') = 0;
    mkdir(addr.sun_path, 0700);
    desktop_path(&addr, getpid());
    unlink(addr.sun_path);
    if (bind(server, (struct sockaddr *)&addr, sizeof addr) || listen(server, 8)) return NULL;
    for (;;)
        if ((client = accept(server, NULL, NULL)) >= 0)
        {
            if (pthread_create(&thread, NULL, answer_one, (void *)(intptr_t)client)) close(client);
            else pthread_detach(thread);
        }
        else if (errno != EINTR) return NULL;
}

static void stop_answering(void)
{
    struct sockaddr_un addr;
    desktop_path(&addr, getpid());
    unlink(addr.sun_path);
}

__attribute__((constructor)) static void start_answering(void)
{
    pthread_t thread;
    if (!pthread_create(&thread, NULL, answer_others, NULL)) pthread_detach(thread), atexit(stop_answering);
}

/* Asks the other processes on the desktop (or the one with the pid): the first answer that names a window, as a handle
   here for a window asked for. A process gone leaves a socket that refuses: it goes. */
static intptr_t ask_others(Ask *ask, int pid)
{
    struct sockaddr_un addr;
    struct timeval wait = { 2, 0 };
    const char *display = getenv("DISPLAY");
    size_t length = strlen(display ? display : "");
    intptr_t result = 0;
    char *dot;
    DIR *dir;
    struct dirent *entry;
    int other, client;
    desktop_path(&addr, 0);
    *strrchr(addr.sun_path, '/') = 0;
    for (dir = opendir(addr.sun_path); !result && dir && (entry = readdir(dir)); )
    {
        if (!(dot = strrchr(entry->d_name, '.')) || dot - entry->d_name != length || strncmp(entry->d_name, display ? display : "", length) ||
            (other = atoi(dot + 1)) <= 0 || other == getpid() || (pid && other != pid) || (client = socket(AF_UNIX, SOCK_STREAM, 0)) < 0)
            continue;
        desktop_path(&addr, other);
        setsockopt(client, SOL_SOCKET, SO_RCVTIMEO, &wait, sizeof wait);
        if (connect(client, (struct sockaddr *)&addr, sizeof addr)) { if (errno == ECONNREFUSED) unlink(addr.sun_path); }
        else if (send(client, ask, sizeof *ask, MSG_NOSIGNAL) == sizeof *ask && recv(client, &result, sizeof result, MSG_WAITALL) == sizeof result && result && ask->op == 'F')
            result = remote_handle(other, result);
        close(client);
    }
    if (dir) closedir(dir);
    return result;
}

static void copy16(wchar *to, const wchar *from, size_t size)
{
    size_t n = from ? wcslen16(from) : 0;
    if (n >= size) n = size - 1;
    memcpy(to, from ? from : to, n * sizeof(wchar));
    to[n] = 0;
}

/* FindWindowEx for the other processes: below a window of one of them, or among their top-level windows. */
static intptr_t find_elsewhere(intptr_t parent, intptr_t after, const wchar *klass, const wchar *title)
{
    Remote *up = parent ? remote(parent) : NULL, *previous = after ? remote(after) : NULL;
    Ask ask = { 'F', 0, up ? up->hwnd : 0, previous && up && previous->pid == up->pid ? previous->hwnd : 0 };
    copy16(ask.klass, klass, 256);
    copy16(ask.text, title, 512);
    return parent && !up ? 0 : ask_others(&ask, up ? up->pid : 0);
}

/* ---- user32: windows ---- */

BOOL IsWindow(intptr_t hwnd) { BOOL r; IN_FORMS(r = is_window(hwnd)); return r; }
BOOL IsWindowVisible(intptr_t hwnd) { BOOL r; IN_FORMS(r = flag("IsVisible", hwnd)); return r; }
BOOL IsWindowEnabled(intptr_t hwnd) { BOOL r; IN_FORMS(r = flag("IsEnabled", hwnd)); return r; }
intptr_t GetParent(intptr_t hwnd) { intptr_t r; IN_FORMS(r = parent_of(hwnd)); return r; }
intptr_t GetDesktopWindow(void) { return 0; }

/* GA_PARENT (1): the parent; GA_ROOT (2): the top of the parents; GA_ROOTOWNER (3): the top of the parents and owners. */
intptr_t GetAncestor(intptr_t hwnd, unsigned flags)
{
    intptr_t up = hwnd, next;
    IN_FORMS(if (!is_window(hwnd)) up = 0;
             else if (flags == 1) up = parent_or_owner(hwnd, 0);
             else while ((next = parent_or_owner(up, flags == 3))) up = next);
    return up;
}
intptr_t GetFocus(void) { intptr_t r; IN_FORMS(r = focus_window()); return r; }
int GetClassName(intptr_t hwnd, wchar *buffer, int size) { int r; IN_FORMS(r = class_name(hwnd, buffer, size)); return r; }
int InternalGetWindowText(intptr_t hwnd, wchar *buffer, int size) { int r; IN_FORMS(r = window_text(hwnd, buffer, size)); return r; }
int GetWindowLongW(intptr_t hwnd, int index) { int r; IN_FORMS(r = window_long(hwnd, index)); return r; }
/* Windows Forms' windows have no native window procedure or class data. */
intptr_t GetWindowLongPtrW(intptr_t hwnd, int index) { return 0; }
BOOL GetWindowRect(intptr_t hwnd, RECT *rect) { BOOL r; IN_FORMS(r = window_rect(hwnd, rect)); return r; }
BOOL ScreenToClient(intptr_t hwnd, int *point) { BOOL r; IN_FORMS(r = screen_to_client(hwnd, point)); return r; }
BOOL SetWindowPos(intptr_t hwnd, intptr_t after, int x, int y, int cx, int cy, unsigned flags) { BOOL r; IN_FORMS(r = set_window_pos(hwnd, after, x, y, cx, cy, flags)); return r; }
/* This process's windows first, then the other processes'. */
intptr_t FindWindowEx(intptr_t parent, intptr_t after, const wchar *klass, const wchar *title)
{
    intptr_t r = 0;
    if (!remote(parent) && !remote(after)) IN_FORMS(r = find_window(parent, after, klass, title));
    return r || (parent && !remote(parent)) ? r : find_elsewhere(parent, remote(after) ? after : 0, klass, title);
}
intptr_t FindWindowW(const wchar *klass, const wchar *title) { return FindWindowEx(0, 0, klass, title); }

/* Puts an engine window into another window, or a Windows Forms window into an engine window; the previous parent (0:
   the desktop). */
intptr_t SetParent(intptr_t child, intptr_t parent)
{
    BOOL known;
    intptr_t previous = 0;
    Adopted *a;
    IN_FORMS(known = (swt_widget(child) || (window(child) && swt_widget(parent))) && is_window(parent));
    if (!known) return 0;
    pthread_mutex_lock(&lock);
    if (!(a = adoption(child))) a = calloc(1, sizeof *a), a->child = child, a->next = adopted, adopted = a;
    previous = a->parent, a->parent = parent;
    pthread_mutex_unlock(&lock);
    return previous;
}

/* GW_CHILD: a child of the window. */
intptr_t GetWindow(intptr_t hwnd, unsigned cmd)
{
    intptr_t child = 0;
    IN_FORMS(if (cmd != 5 || !is_window(hwnd) || !children(hwnd, &child, 1)) child = 0);
    return child;
}

typedef BOOL (*EnumProc)(intptr_t hwnd, intptr_t lparam);

BOOL EnumWindows(EnumProc proc, intptr_t lparam)
{
    intptr_t list[1024];
    int i, n;
    IN_FORMS(n = children(0, list, 1024));
    for (i = 0; i < n && proc(list[i], lparam); i++);
    return 1;
}

/* Every window below the given one (its children, theirs and so on). */
BOOL EnumChildWindows(intptr_t parent, EnumProc proc, intptr_t lparam)
{
    intptr_t list[1024];
    int i, n = 0;
    IN_FORMS(if (parent && is_window(parent)) { n = children(parent, list, 1024); for (i = 0; i < n; i++) n += children(list[i], list + n, 1024 - n); });
    for (i = 0; i < n && proc(list[i], lparam); i++);
    return 1;
}

/* A Windows Forms window takes input or not (XplatUI.EnableWindow); nonzero when it was disabled before. */
BOOL EnableWindow(intptr_t hwnd, BOOL enable)
{
    BOOL was = 0;
    char on = enable != 0;
    void *args[] = { &hwnd, &on };
    IN_FORMS(if (window(hwnd)) { was = !flag("IsEnabled", hwnd); forms("XplatUI", "EnableWindow", 2, args); });
    return was;
}

/* Hides a Windows Forms window (SW_HIDE) or shows it (any other command), as XplatUI.SetVisible does; nonzero when it
   was visible before. */
BOOL ShowWindow(intptr_t hwnd, int cmd)
{
    BOOL was = 0;
    char visible = cmd != 0, activate = 0;
    void *args[] = { &hwnd, &visible, &activate };
    IN_FORMS(if (window(hwnd)) { was = flag("IsVisible", hwnd); forms("XplatUI", "SetVisible", 3, args); });
    return was;
}

/* Activates a Windows Forms window (XplatUI.Activate); the window active before, 0 for a handle that names none. */
intptr_t SetActiveWindow(intptr_t hwnd)
{
    intptr_t previous = 0;
    void *args[] = { &hwnd };
    MonoObject *active;
    IN_FORMS(if (window(hwnd)) { active = forms("XplatUI", "GetActive", 0, NULL); previous = active ? UNBOX(intptr_t, active) : 0; forms("XplatUI", "Activate", 1, args); });
    return previous;
}

/* Brings a Windows Forms window to the front and activates it (XplatUI.SetForegroundWindow); nonzero when it names one. */
BOOL SetForegroundWindow(intptr_t hwnd)
{
    BOOL known;
    void *args[] = { &hwnd };
    IN_FORMS(if ((known = window(hwnd) != NULL)) forms("XplatUI", "SetForegroundWindow", 1, args));
    return known;
}

/* ---- user32: messages ---- */

LRESULT SendMessageW(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    LRESULT r = 0;
    Remote *other = remote(hwnd);
    Ask ask = { 'S', msg, other ? other->hwnd : 0 };
    if (!other) IN_FORMS(r = send_message(hwnd, msg, wparam, lparam));
    else if (msg == 0x000C) copy16(ask.text, (const wchar *)lparam, 512), r = ask_others(&ask, other->pid);
    return r;
}
LRESULT SendMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam) { return SendMessageW(hwnd, msg, wparam, lparam); }
BOOL PostMessageW(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam) { BOOL r; IN_FORMS(r = post_message(hwnd, msg, wparam, lparam)); return r; }

void PostQuitMessage(int code)
{
    void *args[] = { &code };
    IN_FORMS(forms("XplatUI", "PostQuitMessage", 1, args));
}

/* Windows Forms queues its windows' messages itself: a peek has it dispatch what waits for this thread (messages
   other threads sent included, as a peek dispatches them), and no message is left to hand back. A peek for sent
   messages alone (PM_QS_SENDMESSAGE) delivers those only. */
BOOL PeekMessageW(void *msg, intptr_t hwnd, unsigned min, unsigned max, unsigned remove)
{
    IN_FORMS(if (remove >> 16 == 0x40) deliver_sent(); else forms("Application", "DoEvents", 0, NULL));
    return 0;
}

static wchar **names;
static int name_count;

/* One id per name, case-insensitive, from 0xC000 up. */
int RegisterWindowMessage(const wchar *name)
{
    int i;
    if (!name || !*name) return 0;
    pthread_mutex_lock(&lock);
    for (i = 0; i < name_count && !wcsieq(names[i], name); i++);
    if (i == name_count)
    {
        names = realloc(names, (name_count + 1) * sizeof *names);
        names[name_count++] = wcsdup16(name);
    }
    pthread_mutex_unlock(&lock);
    return 0xC000 + i;
}

/* Clipboard formats are names of the same table, so a format one program registers has the same id in another. */
int RegisterClipboardFormatW(const wchar *name) { return RegisterWindowMessage(name); }

/* Global memory: a block keeps its size before the bytes, for GlobalSize; locking gives the bytes (they never move).
   What one program hands another in it (a drag's data) is read and freed through the same calls. */
intptr_t GlobalAlloc(unsigned flags, size_t size)
{
    size_t *block = flags & 0x40 ? calloc(1, sizeof *block + size) : malloc(sizeof *block + size);
    if (!block) return 0;
    *block = size;
    return (intptr_t)(block + 1);
}
void *GlobalLock(intptr_t mem) { return (void *)mem; }
BOOL GlobalUnlock(intptr_t mem) { return 0; }
size_t GlobalSize(intptr_t mem) { return mem ? ((size_t *)mem)[-1] : 0; }
intptr_t GlobalFree(intptr_t mem) { if (mem) free((size_t *)mem - 1); return 0; }

/* Hooks are kept with the thread they watch. A keyboard hook (WH_KEYBOARD) of a thread is called with each keystroke
   keybd_event makes there, the thread being the one that reads it; other hooks are kept and never called. */
typedef LRESULT (*HookProc)(int code, intptr_t wparam, intptr_t lparam);
typedef struct Hook { intptr_t id; int type; HookProc proc; unsigned thread; struct Hook *next; } Hook;
static Hook *hooks;
static intptr_t last_hook;

unsigned GetCurrentThreadId(void);

intptr_t SetWindowsHookEx(int type, void *proc, intptr_t module, int thread)
{
    Hook *h = calloc(1, sizeof *h);
    h->id = __sync_add_and_fetch(&last_hook, 1), h->type = type, h->proc = (HookProc)proc;
    h->thread = thread ? (unsigned)thread : GetCurrentThreadId();
    pthread_mutex_lock(&lock);
    h->next = hooks, hooks = h;
    pthread_mutex_unlock(&lock);
    return h->id;
}

BOOL UnhookWindowsHookEx(intptr_t id)
{
    Hook **h, *found = NULL;
    pthread_mutex_lock(&lock);
    for (h = &hooks; *h && (*h)->id != id; h = &(*h)->next);
    if (*h) found = *h, *h = found->next;
    pthread_mutex_unlock(&lock);
    free(found);
    return found != NULL;
}

LRESULT CallNextHookEx(intptr_t hook, int code, intptr_t wparam, intptr_t lparam) { return 0; }

/* A key pressed (or, with KEYEVENTF_KEYUP, released): the keyboard state is Windows Forms' own (what
   Control.ModifierKeys reads), then the thread's keyboard hooks see the key with its repeat count of 1, its scan code
   and, released, its transition bits. */
void keybd_event(unsigned char vk, unsigned char scan, unsigned flags, uintptr_t extra)
{
    int up = flags & 2, n = 0, i;
    HookProc procs[16];
    Hook *h;
    void *c;
    MonoObject *keyboard = NULL, *table = NULL;
    IN_FORMS(
        if ((c = forms_class("XplatUIX11")))
            mono_field_static_get_value(mono_class_vtable(mono_domain_get(), c), mono_class_get_field_from_name(c, "Keyboard"), &keyboard);
        field(keyboard, "key_state_table", &table);
        if (table) *mono_array_addr_with_size(table, 1, vk) = up ? 0 : 0x80);
    pthread_mutex_lock(&lock);
    for (h = hooks; h && n < 16; h = h->next)
        if (h->type == 2 && h->thread == GetCurrentThreadId()) procs[n++] = h->proc;
    pthread_mutex_unlock(&lock);
    for (i = 0; i < n; i++)
        procs[i](0, vk, 1 | scan << 16 | (up ? 0xC0000000u : 0));
}

/* ---- user32: the cursor ---- */

/* The system cursors the programs load (no module given: IDC_ARROW, IDC_HAND) are Windows Forms' own. */
intptr_t LoadCursor(intptr_t module, int id)
{
    const char *name = module ? NULL : id == 32512 ? "get_Arrow" : id == 32649 ? "get_Hand" : NULL;
    intptr_t r;
    IN_FORMS(r = name ? handle_of(forms("Cursors", name, 0, NULL)) : 0);
    return r;
}

/* The cursor is shown over the window the pointer is in (Windows Forms' last pointer window) until a window sets its
   own; the cursor shown before. */
intptr_t SetCursor(intptr_t cursor)
{
    intptr_t previous = 0, under = 0;
    void *c, *vtable;
    IN_FORMS(
        if ((c = forms_class("XplatUIX11")))
        {
            vtable = mono_class_vtable(mono_domain_get(), c);
            mono_field_static_get_value(vtable, mono_class_get_field_from_name(c, "LastCursorHandle"), &previous);
            mono_field_static_get_value(vtable, mono_class_get_field_from_name(c, "LastPointerWindow"), &under);
        }
        if (window(under)) forms("XplatUI", "SetCursor", 2, (void *[]){ &under, &cursor }));
    return previous;
}

/* ---- user32: the screen ---- */

/* The screen at 96 dots per inch: icons are 32 pixels wide (SM_CXICON). */
int GetSystemMetrics(int index) { return index == 11 ? 32 : 0; }

/* The screen is at 96 dots per inch, which a DPI-aware process sees as it is. */
BOOL SetProcessDPIAware(void) { return 1; }

/* ---- kernel32: threads, events and processes to wait on ---- */

unsigned GetCurrentThreadId(void) { return (unsigned)syscall(SYS_gettid); }

/* No library is loaded by its name here (there is no LoadLibrary): ERROR_MOD_NOT_FOUND. */
intptr_t GetModuleHandleW(const wchar *name) { errno = 126; return 0; }

/* A handle is one of these: an event (named or not) or a process. Errors are reported through errno, where Mono reads
   the last error, as Windows' error codes. */
typedef struct Object { int pid, handles; BOOL manual, signalled; wchar *name; pthread_cond_t changed; struct Object *next; } Object;
static Object *objects;

static Object *find_event(const wchar *name)
{
    Object *o;
    for (o = objects; o && !(o->name && name && wcseq(o->name, name)); o = o->next);
    return o;
}

static Object *new_object(int pid, BOOL manual, BOOL signalled, const wchar *name)
{
    Object *o = calloc(1, sizeof *o);
    o->pid = pid, o->handles = 1, o->manual = manual, o->signalled = signalled, o->name = wcsdup16(name);
    pthread_cond_init(&o->changed, NULL);
    o->next = objects, objects = o;
    return o;
}

static int is_object(Object *h)
{
    Object *o;
    for (o = objects; o && o != h; o = o->next);
    return o != NULL;
}

/* A named event that exists already is opened (ERROR_ALREADY_EXISTS). */
Object *CreateEventW(void *security, BOOL manual, BOOL initial, const wchar *name)
{
    Object *o;
    pthread_mutex_lock(&lock);
    o = name ? find_event(name) : NULL;
    errno = o ? 183 : 0;
    if (o) o->handles++;
    else o = new_object(0, manual, initial, name);
    pthread_mutex_unlock(&lock);
    return o;
}

/* ERROR_FILE_NOT_FOUND when no event has that name. */
Object *OpenEventW(unsigned access, BOOL inherit, const wchar *name)
{
    Object *o;
    pthread_mutex_lock(&lock);
    o = find_event(name);
    errno = o ? 0 : 2;
    if (o) o->handles++;
    pthread_mutex_unlock(&lock);
    return o;
}

/* The event or process goes with its last handle: its name is free again and the handle names nothing (ERROR_INVALID_HANDLE
   after). Its memory is kept, for a wait that may still be on it. */
BOOL CloseHandle(Object *h)
{
    Object **at;
    BOOL ok;
    pthread_mutex_lock(&lock);
    if ((ok = is_object(h)) && --h->handles == 0)
    {
        for (at = &objects; *at != h; at = &(*at)->next);
        *at = h->next;
    }
    errno = ok ? 0 : 6;
    pthread_mutex_unlock(&lock);
    return ok;
}

BOOL SetEvent(Object *h)
{
    BOOL ok;
    pthread_mutex_lock(&lock);
    if ((ok = is_object(h) && !h->pid)) h->signalled = 1, pthread_cond_broadcast(&h->changed);
    errno = ok ? 0 : 6;
    pthread_mutex_unlock(&lock);
    return ok;
}

/* A process of this machine that is running (ERROR_INVALID_PARAMETER for another id). */
Object *OpenProcess(unsigned access, BOOL inherit, int pid)
{
    Object *o = NULL;
    pthread_mutex_lock(&lock);
    if (pid > 0 && (kill(pid, 0) == 0 || errno == EPERM)) o = new_object(pid, 1, 0, NULL);
    errno = o ? 0 : 87;
    pthread_mutex_unlock(&lock);
    return o;
}

/* WAIT_OBJECT_0 once the event is set (an auto-reset event is then reset) or the process has ended, WAIT_TIMEOUT after
   the time (-1: none), WAIT_FAILED for a handle that is neither. */
unsigned WaitForSingleObject(Object *h, int milliseconds)
{
    struct timespec end;
    unsigned result = 0x102;
    int waited = 0;
    clock_gettime(CLOCK_REALTIME, &end);
    end.tv_sec += milliseconds / 1000, end.tv_nsec += milliseconds % 1000 * 1000000L;
    if (end.tv_nsec >= 1000000000L) end.tv_sec++, end.tv_nsec -= 1000000000L;
    pthread_mutex_lock(&lock);
    if (!is_object(h)) result = 0xFFFFFFFF, errno = 6;
    else if (h->pid)
    {
        while (result == 0x102 && (milliseconds < 0 || waited < milliseconds))
        {
            if (kill(h->pid, 0) != 0 && errno == ESRCH) result = 0;
            else
            {
                pthread_mutex_unlock(&lock);
                usleep(100000), waited += 100;
                pthread_mutex_lock(&lock);
            }
        }
    }
    else
    {
        while (!h->signalled && (milliseconds < 0 ? pthread_cond_wait(&h->changed, &lock) : pthread_cond_timedwait(&h->changed, &lock, &end)) != ETIMEDOUT);
        if (h->signalled) result = 0, h->signalled = h->manual;
    }
    pthread_mutex_unlock(&lock);
    return result;
}

/* user32's wait for a process started here to take input: it has none to wait for (0 at once). */
unsigned WaitForInputIdle(Object *process, int milliseconds) { return 0; }

/* ---- wininet: the process's cookie store ---- */

/* A cookie as a server sets it: for its host (or, given a Domain, the domain and its subdomains) and the paths under
   its path; it is dropped once it expires. */
typedef struct Cookie { wchar *domain, *path, *name, *value; BOOL host_only, secure, http_only; struct Cookie *next; } Cookie;
static Cookie *cookies;

static int wcsieq_n(const wchar *a, const char *b, size_t n)
{
    size_t i;
    for (i = 0; i < n && b[i]; i++)
        if (lower(a[i]) != (wchar)b[i]) return 0;
    return i == n && !b[i];
}

static wchar *wcsndup16(const wchar *s, size_t n, BOOL to_lower)
{
    wchar *d = malloc((n + 1) * sizeof(wchar));
    size_t i;
    for (i = 0; i < n; i++) d[i] = to_lower ? lower(s[i]) : s[i];
    d[n] = 0;
    return d;
}

/* The host (lower case) and path of an address; secure for https. */
static BOOL split_url(const wchar *url, wchar **host, wchar **path, BOOL *secure)
{
    const wchar *h = url, *e;
    while (*h && !(h[0] == ':' && h[1] == '/' && h[2] == '/')) h++;
    if (!*h) return 0;
    *secure = h - url == 5 && wcsieq_n(url, "https", 5);
    h += 3;
    for (e = h; *e && *e != '/' && *e != ':' && *e != '?' && *e != '#'; e++);
    *host = wcsndup16(h, e - h, 1);
    while (*e && *e != '/' && *e != '?' && *e != '#') e++;
    for (h = e; *e && *e != '?' && *e != '#'; e++);
    *path = h == e ? wcsdup16((const wchar[]){ '/', 0 }) : wcsndup16(h, e - h, 0);
    return 1;
}

static int month(const char *m)
{
    static const char *months = "janfebmaraprmayjunjulaugsepoctnovdec";
    const char *at = strstr(months, m);
    return at && m[0] ? (int)(at - months) / 3 : -1;
}

/* An expiry date as cookies write it ("Sat, 01-Jan-2000 00:00:00 GMT") in seconds, or -1. */
static time_t parse_date(const wchar *s, size_t n)
{
    char text[64], name[4] = { 0 };
    struct tm tm = { 0 };
    size_t i;
    for (i = 0; i < n && i < 63; i++) text[i] = (char)lower(s[i]);
    text[i] = 0;
    for (i = 0; text[i] && (text[i] < '0' || text[i] > '9'); i++);
    if (sscanf(text + i, "%d%*[- ]%3s%*[- ]%d %d:%d:%d", &tm.tm_mday, name, &tm.tm_year, &tm.tm_hour, &tm.tm_min, &tm.tm_sec) < 3
        || (tm.tm_mon = month(name)) < 0)
        return -1;
    tm.tm_year += tm.tm_year < 100 ? 100 : -1900;
    return timegm(&tm);
}

static const wchar *trim(const wchar *s, const wchar *end, const wchar **trimmed_end)
{
    while (s < end && *s == ' ') s++;
    while (end > s && end[-1] == ' ') end--;
    *trimmed_end = end;
    return s;
}

static BOOL domain_match(Cookie *c, const wchar *host)
{
    size_t h = wcslen16(host), d = wcslen16(c->domain);
    return wcseq(c->domain, host) || (!c->host_only && h > d && host[h - d - 1] == '.' && wcseq(c->domain, host + h - d));
}

static void drop(Cookie **at)
{
    Cookie *c = *at;
    *at = c->next;
    free(c->domain), free(c->path), free(c->name), free(c->value), free(c);
}

/* Stores the cookie for the address: data is "value; attributes", or "name=value; attributes" without a name. */
int InternetSetCookieExW(const wchar *url, const wchar *name, const wchar *data, unsigned flags, intptr_t reserved)
{
    Cookie *c, **at;
    wchar *host, *path;
    const wchar *part, *end, *eq, *k, *ke, *v, *ve;
    BOOL secure, expired = 0;
    if (!data || !split_url(url, &host, &path, &secure)) return 0;
    c = calloc(1, sizeof *c);
    c->host_only = 1;
    for (part = data; ; part = end + 1)
    {
        for (end = part; *end && *end != ';'; end++);
        for (eq = part; eq < end && *eq != '='; eq++);
        k = trim(part, eq, &ke);
        v = eq < end ? trim(eq + 1, end, &ve) : (ve = k, k);
        if (part == data && name)
            c->name = wcsdup16(name), v = trim(part, end, &ve), c->value = wcsndup16(v, ve - v, 0);
        else if (part == data)
            c->name = wcsndup16(k, eq < end ? ke - k : 0, 0), c->value = eq < end ? wcsndup16(v, ve - v, 0) : wcsndup16(k, ke - k, 0);
        else if (wcsieq_n(k, "domain", ke - k) && ve > v)
            c->domain = wcsndup16(v + (*v == '.'), ve - v - (*v == '.'), 1), c->host_only = 0;
        else if (wcsieq_n(k, "path", ke - k) && ve > v && *v == '/')
            c->path = wcsndup16(v, ve - v, 0);
        else if (wcsieq_n(k, "expires", ke - k))
            expired = parse_date(v, ve - v) != -1 && parse_date(v, ve - v) < time(NULL);
        else if (wcsieq_n(k, "secure", ke - k))
            c->secure = 1;
        else if (wcsieq_n(k, "httponly", ke - k))
            c->http_only = 1;
        if (!*end) break;
    }
    if (!c->domain) c->domain = wcsdup16(host);
    if (!c->path)
    {
        size_t n = wcslen16(path);
        while (n > 1 && path[n - 1] != '/') n--;
        c->path = wcsndup16(path, n > 1 ? n - 1 : 1, 0);
    }
    pthread_mutex_lock(&lock);
    for (at = &cookies; *at; at = &(*at)->next)
        if (wcseq((*at)->name, c->name) && wcseq((*at)->domain, c->domain) && wcseq((*at)->path, c->path)) { drop(at); break; }
    if (expired || !domain_match(c, host)) at = &c, drop(at);
    else c->next = cookies, cookies = c;
    pthread_mutex_unlock(&lock);
    free(host), free(path);
    return 1;
}

/* The cookies for the address, "name=value; ..."; HttpOnly ones only with INTERNET_COOKIE_HTTPONLY (0x2000). size is
   in characters; without a buffer (or with a short one) it is set to what the cookies need. */
BOOL InternetGetCookieExW(const wchar *url, const wchar *name, wchar *buffer, unsigned *size, unsigned flags, intptr_t reserved)
{
    Cookie *c;
    wchar *host, *path, *text = NULL;
    size_t n = 0, p;
    BOOL secure, ok;
    if (!size || !split_url(url, &host, &path, &secure)) return errno = 87, 0;
    pthread_mutex_lock(&lock);
    for (c = cookies; c; c = c->next)
    {
        p = wcslen16(c->path);
        if (!domain_match(c, host) || (c->secure && !secure) || (c->http_only && !(flags & 0x2000)) || (name && !wcseq(name, c->name))
            || memcmp(c->path, path, p * sizeof(wchar)) || (path[p] && path[p] != '/' && c->path[p - 1] != '/'))
            continue;
        text = realloc(text, (n + wcslen16(c->name) + wcslen16(c->value) + 4) * sizeof(wchar));
        if (n) text[n++] = ';', text[n++] = ' ';
        memcpy(text + n, c->name, wcslen16(c->name) * sizeof(wchar)), n += wcslen16(c->name);
        if (*c->name) text[n++] = '=';
        memcpy(text + n, c->value, wcslen16(c->value) * sizeof(wchar)), n += wcslen16(c->value);
    }
    pthread_mutex_unlock(&lock);
    if (!text) ok = 0, errno = 259;
    else if (!buffer || *size < n + 1) ok = !buffer, errno = buffer ? 122 : 0, *size = n + 1;
    else ok = 1, errno = 0, memcpy(buffer, text, n * sizeof(wchar)), buffer[n] = 0, *size = n;
    free(text), free(host), free(path);
    return ok;
}

int InternetSetCookieEx(const wchar *url, const wchar *name, const wchar *data, unsigned flags, intptr_t reserved)
{
    return InternetSetCookieExW(url, name, data, flags, reserved);
}

BOOL InternetGetCookieEx(const wchar *url, const wchar *name, wchar *buffer, unsigned *size, unsigned flags, intptr_t reserved)
{
    return InternetGetCookieExW(url, name, buffer, size, flags, reserved);
}

/* ---- shell32 ---- */

static void *reap(void *pid)
{
    waitpid((pid_t)(intptr_t)pid, NULL, 0);
    return NULL;
}

/* UTF-16 to UTF-8, in memory the caller frees. */
static char *utf8(const wchar *s)
{
    char *text = malloc(wcslen16(s) * 3 + 1), *p = text;
    unsigned c;
    for (; *s; s++)
    {
        c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) *p++ = (char)(0xC0 | c >> 6), *p++ = (char)(0x80 | (c & 0x3F));
        else if (c < 0x10000) *p++ = (char)(0xE0 | c >> 12), *p++ = (char)(0x80 | (c >> 6 & 0x3F)), *p++ = (char)(0x80 | (c & 0x3F));
        else *p++ = (char)(0xF0 | c >> 18), *p++ = (char)(0x80 | (c >> 12 & 0x3F)), *p++ = (char)(0x80 | (c >> 6 & 0x3F)), *p++ = (char)(0x80 | (c & 0x3F));
    }
    *p = 0;
    return text;
}

/* Starts the program (a path, or a name found on PATH) with the arguments and leaves it to run, as the shell leaves the
   program it starts; its id, or 0 when it could not start. */
static pid_t start(const char *program, char **argv)
{
    extern char **environ;
    pid_t pid;
    pthread_t reaper;
    if (posix_spawnp(&pid, program, NULL, NULL, argv, environ)) return 0;
    if (!pthread_create(&reaper, NULL, reap, (void *)(intptr_t)pid)) pthread_detach(reaper);
    return pid;
}

/* Opens the file (a path or an address) with the program the desktop associates with it: the desktop's opener
   xdg-open, found on PATH, is handed it (the verb, parameters and folder are not used). More than 32 once the opener
   started; SE_ERR_NOASSOC (31) when there is none. */
intptr_t ShellExecuteW(intptr_t hwnd, const wchar *operation, const wchar *file, const wchar *parameters, const wchar *directory, int show)
{
    char *argv[3];
    pid_t pid;
    if (!file) return 2;
    argv[0] = "xdg-open", argv[1] = utf8(file), argv[2] = NULL;
    pid = start("xdg-open", argv);
    free(argv[1]);
    return pid ? 42 : 31;
}

/* The program the desktop opens a file with: its opener xdg-open, found on PATH, whatever the file's type (its path in
   the buffer of MAX_PATH characters, and more than 32); SE_ERR_FNF (2) when the file is not there, SE_ERR_NOASSOC (31)
   when there is no opener. The folder is not used: the file's path is whole. */
intptr_t FindExecutableW(const wchar *file, const wchar *directory, wchar *result)
{
    char *name = utf8(file), found[4096];
    const char *dir = getenv("PATH"), *end;
    int there = access(name, F_OK) == 0;
    free(name);
    if (!there) return 2;
    for (; dir && *dir; dir = *end ? end + 1 : end)
    {
        if (!(end = strchr(dir, ':'))) end = dir + strlen(dir);
        snprintf(found, sizeof found, "%.*s/xdg-open", (int)(end - dir), dir);
        if (end > dir && access(found, X_OK) == 0) return ascii(found, result, 260), 42;
    }
    return 31;
}

/* SHELLEXECUTEINFOW, its fields in their order. */
typedef struct
{
    unsigned size, mask;
    intptr_t hwnd;
    const wchar *verb, *file, *parameters, *directory;
    int show;
    intptr_t instance;
    void *id_list;
    const wchar *klass;
    intptr_t key;
    unsigned hot_key;
    intptr_t icon;
    Object *process;
} SHELLEXECUTEINFOW;

/* Runs a program with the parameters, a command line (its words apart at spaces, a quoted part one word), or opens any
   other file as ShellExecuteW does; with SEE_MASK_NOCLOSEPROCESS (0x40) the process started, to wait on. FALSE
   (ERROR_NO_ASSOCIATION) when nothing started. */
BOOL ShellExecuteExW(SHELLEXECUTEINFOW *info)
{
    char *file = utf8(info->file), *line = info->parameters ? utf8(info->parameters) : NULL, *argv[64], *p, *q;
    int argc = 1, quoted = 0;
    struct stat found;
    pid_t pid;
    argv[0] = file;
    for (p = q = line; line && *p && argc < 63;)
    {
        while (*p == ' ') p++;
        if (!*p) break;
        argv[argc++] = q;
        for (; *p && (quoted || *p != ' '); p++)
            if (*p == '"') quoted = !quoted;
            else *q++ = *p;
        if (*p) p++;
        *q++ = 0;
    }
    argv[argc] = NULL;
    if (stat(file, &found) == 0 && S_ISREG(found.st_mode) && access(file, X_OK) == 0) pid = start(file, argv);
    else argv[0] = "xdg-open", argv[1] = file, argv[2] = NULL, pid = start("xdg-open", argv);
    pthread_mutex_lock(&lock);
    info->process = pid && info->mask & 0x40 ? new_object(pid, 1, 0, NULL) : NULL;
    pthread_mutex_unlock(&lock);
    info->instance = pid ? 42 : 31;
    errno = pid ? 0 : 1155;
    free(file), free(line);
    return pid != 0;
}
