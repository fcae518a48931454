#!/usr/bin/env python3
# Stand-in for the Xamarin.Android build step that makes Resource.designer.cs: aapt (Debian's
# package) gives the resources their ids in R.java, and this turns R.java into the C# Resource
# class, with the file resources named as their files are (aapt needs lower-case file names).
# usage: resgen.py RESOURCES MANIFEST LIBRARY_RES OUT_DIR NAMESPACE
import os, re, shutil, subprocess, sys

res, manifest, library, out, namespace = sys.argv[1:6]
work = os.path.join(out, "res")
shutil.rmtree(work, ignore_errors=True)
names = {}
for folder in os.listdir(res):
    os.makedirs(os.path.join(work, folder))
    for f in os.listdir(os.path.join(res, folder)):
        shutil.copy(os.path.join(res, folder, f), os.path.join(work, folder, f.lower()))
        stem = os.path.splitext(f)[0]
        names[stem.lower()] = stem
gen = os.path.join(out, "gen")
shutil.rmtree(gen, ignore_errors=True)
os.makedirs(gen)
subprocess.run(["aapt", "package", "-f", "-m", "--auto-add-overlay", "-J", gen, "-M", manifest,
                "-S", work, "-S", library, "-I", "/usr/share/android-framework-res/framework-res.apk"],
               check=True)
java = open(next(os.path.join(d, f) for d, _, fs in os.walk(gen) for f in fs if f == "R.java")).read()

kinds = {"anim": "Animation", "attr": "Attribute", "drawable": "Drawable", "id": "Id", "layout": "Layout",
         "menu": "Menu", "string": "String", "style": "Style", "color": "Color", "dimen": "Dimension",
         "array": "Array", "xml": "Xml", "raw": "Raw", "bool": "Boolean", "integer": "Integer"}
files = {"anim", "drawable", "layout", "menu", "xml", "raw"}
lines = ['[assembly: global::Android.Runtime.ResourceDesignerAttribute("%s.Resource", IsApplication=true)]' % namespace,
         "namespace %s" % namespace, "{", "\tpublic partial class Resource", "\t{"]
for kind, body in re.findall(r"public static final class (\w+) \{(.*?)\n    \}", java, re.S):
    if kind not in kinds:
        continue
    lines += ["\t\tpublic partial class %s" % kinds[kind], "\t\t{"]
    for name, value in re.findall(r"public static final int (\w+)=(0x[0-9a-f]+);", body):
        lines.append("\t\t\tpublic const int %s = %s;" % (names.get(name, name) if kind in files else name, value))
    lines += ["\t\t}"]
lines += ["\t}", "}"]
open(os.path.join(out, "Resource.designer.cs"), "w").write("\n".join(lines) + "\n")
