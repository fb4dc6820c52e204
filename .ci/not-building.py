#!/usr/bin/env python3
"""Rewrites the not-building list in src/Game.csproj: starts from every file under src/,
builds, moves each file that has an error onto the list, and repeats until the build passes.
Run it from the project's root after a change that may let more files compile."""
import os, re, subprocess, sys

PROJ = 'src/Game.csproj'
START, END = '<!-- Not building yet: each file leaves this list as soon as it compiles. -->\n  <ItemGroup>\n', '  </ItemGroup>\n</Project>'


def write(excluded):
    text = open(PROJ).read()
    head = text[:text.index(START) + len(START)]
    body = ''.join('    <Compile Remove="%s" />\n' % f for f in sorted(excluded))
    open(PROJ, 'w').write(head + body + END + '\n')


def build():
    r = subprocess.run(['dotnet', 'build', PROJ, '--no-restore', '-v', 'q', '-nologo', '-clp:NoSummary'],
                       capture_output=True, text=True)
    bad = set()
    for m in re.finditer(r'^(/[^\s(]+)\(\d+,\d+\): error', r.stdout, re.M):
        p = os.path.relpath(m.group(1), 'src')
        if not p.startswith('..'):
            bad.add(p)
    return r.returncode, bad, r.stdout


def main():
    subprocess.run(['dotnet', 'restore', PROJ, '-v', 'q'], check=True)
    excluded = set() if '--keep' not in sys.argv else set(re.findall(r'<Compile Remove="([^"]+)"', open(PROJ).read()))
    while True:
        write(excluded)
        code, bad, out = build()
        print('excluded %d, failing %d' % (len(excluded), len(bad)), flush=True)
        if code == 0:
            break
        if not bad:
            sys.stdout.write(out)
            sys.exit(1)
        excluded |= bad


main()
