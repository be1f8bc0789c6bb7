// Test-only build step: turns the net48 reference assemblies PresentationCore and PresentationFramework into
// no-op runtime assemblies for Mono, which has no WPF. Same names and public key; every method body returns its
// default (constructors call their base's parameterless constructor, so Mono's WindowsBase objects stay valid);
// members, interfaces and base types that Mono's assemblies lack are dropped; attributes are dropped. No WPF
// behaviour is written: drawing, windows and controls do nothing. Mono's WindowsBase is copied beside them with
// its not-implemented members returning their default.
// Usage (under Mono): WpfNoop.exe <reference assembly folder> <output folder>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace FMSCStudio.Tests.WpfNoop
{
    static class Program
    {
        // ReachFramework and System.Printing too: the print preview's view model names their types, and FakeItEasy's
        // first fake scans every type of the program.
        static readonly string[] Names = { "PresentationCore", "PresentationFramework", "ReachFramework", "System.Printing" };
        static readonly Dictionary<string, AssemblyDefinition> Own = new Dictionary<string, AssemblyDefinition>();
        static readonly Dictionary<string, bool> Lacks = new Dictionary<string, bool>();

        sealed class MonoResolver : DefaultAssemblyResolver
        {
            public MonoResolver(string monoDir)
            {
                foreach (var dir in GetSearchDirectories()) RemoveSearchDirectory(dir);
                AddSearchDirectory(monoDir);
                AddSearchDirectory(Path.Combine(monoDir, "Facades"));
            }
            public override AssemblyDefinition Resolve(AssemblyNameReference name)
            {
                return Own.TryGetValue(name.Name, out var own) ? own : base.Resolve(name);
            }
        }

        static int Main(string[] args)
        {
            var resolver = new MonoResolver(Path.GetDirectoryName(typeof(object).Assembly.Location));
            foreach (var name in Names)
                Own[name] = AssemblyDefinition.ReadAssembly(Path.Combine(args[0], name + ".dll"),
                    new ReaderParameters { AssemblyResolver = resolver, ReadingMode = ReadingMode.Immediate });
            foreach (var asm in Own.Values) Strip(asm);
            Directory.CreateDirectory(args[1]);
            foreach (var name in Names) Own[name].Write(Path.Combine(args[1], name + ".dll"));
            // Mono's own WindowsBase stays, but its members that Mono leaves unimplemented (Freezable.Freeze,
            // which every brush the program draws with calls) return their default instead of throwing.
            var windowsBase = resolver.Resolve(new AssemblyNameReference("WindowsBase", null));
            foreach (var m in windowsBase.MainModule.GetTypes().SelectMany(t => t.Methods))
                if (m.HasBody && m.Body.Instructions.Count == 2 && m.Body.Instructions[1].OpCode == OpCodes.Throw
                    && (m.Body.Instructions[0].Operand as MethodReference)?.DeclaringType.Name == "NotImplementedException") Noop(m);
            windowsBase.MainModule.Attributes &= ~ModuleAttributes.StrongNameSigned;
            windowsBase.Write(Path.Combine(args[1], "WindowsBase.dll"));
            return 0;
        }

        static bool Missing(TypeReference t)
        {
            if (t == null || t is GenericParameter) return false;
            if (t is GenericInstanceType git) return Missing(git.ElementType) || git.GenericArguments.Any(Missing);
            if (t is IModifierType mod) return Missing(mod.ModifierType) || Missing(((TypeSpecification)t).ElementType);
            if (t is FunctionPointerType) return false;
            if (t is TypeSpecification spec) return Missing(spec.ElementType);
            var key = t.Scope.Name + "|" + t.FullName;
            if (!Lacks.TryGetValue(key, out var lacks))
            {
                try { lacks = t.Resolve() == null; } catch (AssemblyResolutionException) { lacks = true; }
                Lacks[key] = lacks;
            }
            return lacks;
        }

        static bool Missing(MethodReference m)
        {
            return Missing(m.ReturnType) || m.Parameters.Any(p => Missing(p.ParameterType))
                || m.GenericParameters.Any(g => g.Constraints.Any(c => Missing(c.ConstraintType)));
        }

        static void Strip(AssemblyDefinition asm)
        {
            asm.CustomAttributes.Clear();
            asm.SecurityDeclarations.Clear();
            var module = asm.MainModule;
            module.CustomAttributes.Clear();
            module.Attributes &= ~ModuleAttributes.StrongNameSigned;
            foreach (var type in module.GetTypes().ToList()) Strip(type);
        }

        static void Strip(TypeDefinition type)
        {
            var module = type.Module;
            type.CustomAttributes.Clear();
            type.SecurityDeclarations.Clear();
            if (type.BaseType != null && Missing(type.BaseType)) type.BaseType = module.TypeSystem.Object;
            foreach (var i in type.Interfaces.Where(i => Missing(i.InterfaceType)).ToList()) type.Interfaces.Remove(i);
            foreach (var g in type.GenericParameters) Constrain(g);
            foreach (var f in type.Fields.ToList())
            {
                f.CustomAttributes.Clear();
                if (Missing(f.FieldType)) type.Fields.Remove(f);
            }
            foreach (var m in type.Methods.ToList())
            {
                if (Missing(m)) { type.Methods.Remove(m); continue; }
                m.CustomAttributes.Clear();
                m.SecurityDeclarations.Clear();
                m.MethodReturnType.CustomAttributes.Clear();
                foreach (var p in m.Parameters) p.CustomAttributes.Clear();
                foreach (var g in m.GenericParameters) Constrain(g);
                foreach (var o in m.Overrides.Where(o => Missing(o.DeclaringType) || Missing(o)).ToList()) m.Overrides.Remove(o);
                if (m.HasBody) Noop(m);
            }
            foreach (var p in type.Properties.ToList())
            {
                p.CustomAttributes.Clear();
                if (p.GetMethod != null && !type.Methods.Contains(p.GetMethod)) p.GetMethod = null;
                if (p.SetMethod != null && !type.Methods.Contains(p.SetMethod)) p.SetMethod = null;
                if (Missing(p.PropertyType) || p.GetMethod == null && p.SetMethod == null) Drop(type, p.GetMethod, p.SetMethod, () => type.Properties.Remove(p));
            }
            foreach (var e in type.Events.ToList())
            {
                e.CustomAttributes.Clear();
                if (Missing(e.EventType) || !type.Methods.Contains(e.AddMethod) || !type.Methods.Contains(e.RemoveMethod))
                    Drop(type, e.AddMethod, e.RemoveMethod, () => type.Events.Remove(e));
            }
        }

        static void Drop(TypeDefinition type, MethodDefinition a, MethodDefinition b, Action remove)
        {
            remove();
            if (a != null) type.Methods.Remove(a);
            if (b != null) type.Methods.Remove(b);
        }

        static void Constrain(GenericParameter g)
        {
            g.CustomAttributes.Clear();
            foreach (var c in g.Constraints.Where(c => Missing(c.ConstraintType)).ToList()) g.Constraints.Remove(c);
        }

        // The body returns the default of its return type; an instance constructor first calls the base type's
        // parameterless constructor where it has one.
        static void Noop(MethodDefinition m)
        {
            var body = new MethodBody(m);
            m.Body = body;
            var il = body.GetILProcessor();
            var baseType = m.DeclaringType.BaseType;
            if (m.IsConstructor && !m.IsStatic && baseType != null && !m.DeclaringType.IsValueType
                && baseType.Resolve()?.Methods.Any(c => c.IsConstructor && !c.IsStatic && !c.HasParameters && !c.IsPrivate) == true)
            {
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Call, new MethodReference(".ctor", m.Module.TypeSystem.Void, baseType) { HasThis = true });
            }
            var ret = m.ReturnType;
            // The program unboxes ColorConverter.ConvertFromString's result (the layout's colours): its default is
            // a boxed default Color, not null.
            if (m.DeclaringType.FullName == "System.Windows.Media.ColorConverter" && m.Name == "ConvertFromString")
            {
                var color = m.Module.GetType("System.Windows.Media.Color");
                body.Variables.Add(new VariableDefinition(color));
                body.InitLocals = true;
                il.Emit(OpCodes.Ldloc_0);
                il.Emit(OpCodes.Box, color);
            }
            else if (ret.MetadataType != MetadataType.Void)
            {
                if (ret.IsByReference) il.Emit(OpCodes.Ldnull);
                else
                {
                    body.Variables.Add(new VariableDefinition(ret));
                    body.InitLocals = true;
                    il.Emit(OpCodes.Ldloc_0);
                }
            }
            il.Emit(OpCodes.Ret);
        }
    }
}
