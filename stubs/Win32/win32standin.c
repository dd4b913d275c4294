// Stand-in for the Windows user32.dll/kernel32.dll entry points the editor calls (keyboard hook, key state, thread id).
// Mono loads it for "user32.dll" and "kernel32.dll" through MEPIFCDictEdit.dll.config; the host stand-in's message
// filter reports each key message through StandIn_KeyEvent.
#include <stdint.h>
#include <unistd.h>
#include <sys/syscall.h>

typedef intptr_t (*HOOKPROC)(int code, intptr_t wparam, intptr_t lparam);

#define WH_KEYBOARD 2
#define MAX_HOOKS 32

static struct { HOOKPROC proc; int thread; long order; } hooks[MAX_HOOKS]; // slot i is handle i + 1
static long next_order = 1;
static unsigned char held[256];
static __thread long running_order; // order of the hook this thread is running, for CallNextHookEx

int GetCurrentThreadId(void) { return (int)syscall(SYS_gettid); }

intptr_t SetWindowsHookEx(int id, HOOKPROC proc, void *hinst, int thread)
{
  if (id != WH_KEYBOARD || !proc) return 0;
  for (int i = 0; i < MAX_HOOKS; i++)
    if (!hooks[i].proc) {
      hooks[i].proc = proc;
      hooks[i].thread = thread; // 0: every thread
      hooks[i].order = next_order++;
      return i + 1;
    }
  return 0;
}

int UnhookWindowsHookEx(intptr_t hook)
{
  if (hook < 1 || hook > MAX_HOOKS || !hooks[hook - 1].proc) return 0;
  hooks[hook - 1].proc = 0;
  return 1;
}

// Calls the newest hook of this thread installed before the one of the given order (Windows calls the newest first).
static intptr_t call_before(long order, int code, intptr_t wparam, intptr_t lparam)
{
  int thread = GetCurrentThreadId(), found = -1;
  for (int i = 0; i < MAX_HOOKS; i++)
    if (hooks[i].proc && (hooks[i].thread == thread || !hooks[i].thread) && hooks[i].order < order && (found < 0 || hooks[i].order > hooks[found].order))
      found = i;
  if (found < 0) return 0;
  long outer = running_order;
  running_order = hooks[found].order;
  intptr_t result = hooks[found].proc(code, wparam, lparam);
  running_order = outer;
  return result;
}

// The hook handle is ignored, as on Windows: the chain goes on after the hook that is running.
intptr_t CallNextHookEx(intptr_t hook, int code, intptr_t wparam, intptr_t lparam)
{
  return running_order ? call_before(running_order, code, wparam, lparam) : 0;
}

short GetAsyncKeyState(int vkey) { return held[vkey & 0xFF] ? (short)0x8000 : 0; }

// A key went down or up on this thread: keep the held keys (left/right Shift, Ctrl, Alt also count as the generic
// key) and, on a key down, call the thread's keyboard hooks with nCode 0 (HC_ACTION), wParam the virtual key and
// lParam as Windows gives it: repeat count 1, bit 29 when Alt is held, bit 30 when the key was already down.
void StandIn_KeyEvent(int vkey, int down)
{
  vkey &= 0xFF;
  int generic = vkey >= 0xA0 && vkey <= 0xA5 ? 0x10 + (vkey - 0xA0) / 2 : 0;
  int was_down = held[vkey];
  held[vkey] = (unsigned char)(down != 0);
  if (generic) held[generic] = held[0xA0 + (generic - 0x10) * 2] || held[0xA1 + (generic - 0x10) * 2];
  if (!down) return;
  intptr_t lparam = 1 | (held[0x12] ? 1 << 29 : 0) | (was_down ? 1 << 30 : 0);
  call_before(next_order, 0, vkey, lparam);
}
