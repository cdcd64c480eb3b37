#!/usr/bin/env python3
# Builds action.bytes, the action table that ActionMgr.initActData reads: the event function names,
# then per model id its action states, each with its timed events and its state checks (a check
# plays another action when the asked state matches). Models: the three jobs' and the monsters'.
# Idle and run switch on the asked state (0 idle, 1 run), also in a city (idel_city, run_city);
# a fallen figure (die) stands up again when idle is asked (reliving).
# The heroes' clips end with their events: the fall (die) with DeathCallBack (the revive or failure
# screen), the win (victory) with WinCallBack (the copy's award screen). Event times are per cent of
# the clip, times 1000.
# Run by hand from this folder: python3 make_action.py
import os, struct

MODELS = ['10101', '10201', '10301', '30001', '30002']
IDLE = [(0, 1, 'run')]   # (equals type, value, action): Equals 1 -> run
RUN = [(0, 0, 'idel')]   # Equals 0 -> idel
STATES = {'idel': IDLE, 'idel_city': IDLE, 'idel_city1': IDLE, 'run': RUN, 'run_city': RUN, 'die': RUN}
FUNCTIONS = ['DeathCallBack', 'WinCallBack']
HEROES = ['10101', '10201', '10301']
HERO_EVENTS = {'die': [(100000, 0)], 'victory': [(100000, 1)]}   # (time, function index)

def s(text):
    b = text.encode('utf-8')
    return struct.pack('>H', len(b)) + b

out = struct.pack('>H', len(FUNCTIONS)) + b''.join(s(f) for f in FUNCTIONS)
out += struct.pack('>H', len(MODELS))
for model in MODELS:
    states = dict(STATES, victory=[]) if model in HEROES else STATES
    out += s(model) + struct.pack('>H', len(states))
    for name, checks in states.items():
        events = HERO_EVENTS.get(name, []) if model in HEROES else []
        out += s(name) + struct.pack('>H', len(events))
        for time, function in events:
            out += struct.pack('>iii', time, function, 0) + s('') + struct.pack('>B', 0)  # no int/string parameter, no state check
        out += struct.pack('>H', len(checks))
        for eq, value, action in checks:
            out += struct.pack('>Bi', eq, value) + s(action)

open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'action.bytes'), 'wb').write(out)
