// Test-only build step: turns the net48 reference assemblies PresentationCore and PresentationFramework (and
// ReachFramework and System.Printing) into no-op runtime assemblies for Mono, which has no WPF. Same names and
// public key; every method body returns its default (constructors call their base's parameterless constructor, so
// Mono's WindowsBase objects stay valid; a drawing object comes back as a fresh no-op instance; a property keeps
// what was set); members, interfaces and base types that Mono's assemblies lack are dropped; attributes are
// dropped. No WPF behaviour is written: drawing, windows and controls do nothing. Mono's WindowsBase is copied
// beside them with its not-implemented members returning their default, and Rect.IntersectsWith with WPF's rule.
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
            // DependencyObject's Equals and GetHashCode, unimplemented too, keep object's identity.
            foreach (var m in windowsBase.MainModule.GetTypes().SelectMany(t => t.Methods))
            {
                var body = m.HasBody ? m.Body.Instructions : null;
                if (body == null || body.Count > 3 || body.Last().OpCode != OpCodes.Throw
                    || (body[body.Count - 2].Operand as MethodReference)?.DeclaringType.Name != "NotImplementedException") continue;
                if (m.IsVirtual && (m.Name == "Equals" && m.Parameters.Count == 1 || m.Name == "GetHashCode" && !m.HasParameters))
                {
                    var il = (m.Body = new MethodBody(m)).GetILProcessor();
                    for (int i = 0; i <= m.Parameters.Count; i++) il.Emit(OpCodes.Ldarg, i);
                    il.Emit(OpCodes.Call, m.Module.ImportReference(typeof(object).GetMethod(m.Name, m.HasParameters ? new[] { typeof(object) } : Type.EmptyTypes)));
                    il.Emit(OpCodes.Ret);
                }
                else Noop(m);
            }
            // Rect.IntersectsWith takes WPF's rule, under which rectangles that only touch intersect (the router's
            // simple-route test relies on it): Mono's "apart" tests Left >= r.Right, Right <= r.Left, Top >= r.Bottom
            // and Bottom <= r.Top become strict.
            var intersects = windowsBase.MainModule.GetType("System.Windows.Rect").Methods.Single(m => m.Name == "IntersectsWith").Body.Instructions;
            foreach (var ins in intersects)
                ins.OpCode = ins.OpCode == OpCodes.Bge ? OpCodes.Bgt : ins.OpCode == OpCodes.Ble ? OpCodes.Blt : ins.OpCode;
            var bottom = intersects.Single(ins => ins.OpCode == OpCodes.Cgt_Un);  // Bottom > r.Top becomes !(Bottom < r.Top)
            bottom.OpCode = OpCodes.Clt;
            intersects.Insert(intersects.IndexOf(bottom) + 1, Instruction.Create(OpCodes.Ldc_I4_0));
            intersects.Insert(intersects.IndexOf(bottom) + 2, Instruction.Create(OpCodes.Ceq));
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
                else if (p.GetMethod?.HasBody == true && p.SetMethod?.HasBody == true && !p.HasParameters && !p.GetMethod.IsStatic) Keep(p);
            }
            foreach (var e in type.Events.ToList())
            {
                e.CustomAttributes.Clear();
                if (Missing(e.EventType) || !type.Methods.Contains(e.AddMethod) || !type.Methods.Contains(e.RemoveMethod))
                    Drop(type, e.AddMethod, e.RemoveMethod, () => type.Events.Remove(e));
            }
        }

        // An instance property with a getter and a setter keeps what was set (a control's Tag, Text, IsChecked ...);
        // unset, it gives its default as before.
        static void Keep(PropertyDefinition p)
        {
            var field = new FieldDefinition("<" + p.Name + ">k__Noop", FieldAttributes.Private, p.PropertyType);
            p.DeclaringType.Fields.Add(field);
            var set = p.SetMethod.Body.GetILProcessor();
            set.Body.Instructions.Clear();
            set.Emit(OpCodes.Ldarg_0);
            set.Emit(OpCodes.Ldarg_1);
            set.Emit(OpCodes.Stfld, field);
            set.Emit(OpCodes.Ret);
            var get = p.GetMethod.Body;
            var il = get.GetILProcessor();
            if (Drawing(p.PropertyType) == null)
            {
                get.Instructions.Clear();
                get.Variables.Clear();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldfld, field);
                il.Emit(OpCodes.Ret);
                return;
            }
            // a drawing object left unset stays a fresh no-op instance
            var unset = get.Instructions.First();
            var ret = il.Create(OpCodes.Ret);
            il.InsertBefore(unset, il.Create(OpCodes.Ldarg_0));
            il.InsertBefore(unset, il.Create(OpCodes.Ldfld, field));
            il.InsertBefore(unset, il.Create(OpCodes.Dup));
            il.InsertBefore(unset, il.Create(OpCodes.Brtrue, ret));
            il.InsertBefore(unset, il.Create(OpCodes.Pop));
            il.Append(ret);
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
            if (m.IsConstructor && !m.IsStatic && baseType != null && !m.DeclaringType.IsValueType && BaseCtor(baseType) != null)
            {
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Call, new MethodReference(".ctor", m.Module.TypeSystem.Void, baseType) { HasThis = true });
            }
            var ret = m.ReturnType;
            var drawing = Drawing(ret);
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
            else if (drawing != null) il.Emit(OpCodes.Newobj, m.Module.ImportReference(drawing));
            // A no-op bitmap is one pixel wide and none high: code that divides by its width runs, loops over its
            // pixels do nothing.
            else if (m.Name == "get_PixelWidth" && ret.MetadataType == MetadataType.Int32) il.Emit(OpCodes.Ldc_I4_1);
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

        // A drawing object (System.Windows.Media: a DrawingContext from RenderOpen, a brush, a bitmap ...) comes back
        // as a fresh no-op instance rather than null, so that drawing code runs through and draws nothing. For an
        // abstract type that is an added subclass whose overrides of the abstract members do nothing.
        static readonly Dictionary<TypeDefinition, MethodDefinition> Instances = new Dictionary<TypeDefinition, MethodDefinition>();

        static MethodDefinition Drawing(TypeReference ret)
        {
            if (ret is TypeSpecification || ret is GenericParameter || ret.Namespace == null || !ret.Namespace.StartsWith("System.Windows.Media")) return null;
            var type = ret.Resolve();
            if (type == null || !Own.ContainsKey(type.Module.Assembly.Name.Name) || !type.IsClass || type.IsInterface || type.HasGenericParameters
                || type.IsAbstract && type.IsSealed || type.BaseType?.FullName == "System.MulticastDelegate") return null;
            if (!Instances.TryGetValue(type, out var ctor))
            {
                if (type.IsAbstract) ctor = NoopSubclass(type);
                else Instances[type] = ctor = Ctor(type);
            }
            return ctor;
        }

        static MethodDefinition NoopSubclass(TypeDefinition type)
        {
            var module = type.Module;
            var sub = new TypeDefinition(type.Namespace, type.Name + "Noop", TypeAttributes.NotPublic | TypeAttributes.Sealed | TypeAttributes.BeforeFieldInit, type);
            module.Types.Add(sub);
            var ctor = Instances[type] = Ctor(sub);
            for (TypeReference t = type; t != null; t = t.Resolve()?.BaseType)
                foreach (var a in t.Resolve().Methods.Where(a => a.IsAbstract && !sub.Methods.Any(o => o.Name == a.Name && o.Parameters.Count == a.Parameters.Count)))
                {
                    var o = new MethodDefinition(a.Name, a.Attributes & ~MethodAttributes.Abstract & ~MethodAttributes.NewSlot, module.ImportReference(a.ReturnType));
                    foreach (var p in a.Parameters) o.Parameters.Add(new ParameterDefinition(p.Name, p.Attributes, module.ImportReference(p.ParameterType)));
                    sub.Methods.Add(o);
                    Noop(o);
                }
            return ctor;
        }

        /// <summary>The type's parameterless instance constructor; one is added to a type of ours that has none.</summary>
        static MethodDefinition Ctor(TypeDefinition type)
        {
            var ctor = type.Methods.FirstOrDefault(c => c.IsConstructor && !c.IsStatic && !c.HasParameters);
            if (ctor == null && Own.ContainsKey(type.Module.Assembly.Name.Name))
            {
                ctor = new MethodDefinition(".ctor", MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName
                    | MethodAttributes.RTSpecialName, type.Module.TypeSystem.Void);
                type.Methods.Add(ctor);
                Noop(ctor);
            }
            return ctor;
        }

        static MethodDefinition BaseCtor(TypeReference baseType)
        {
            var type = baseType.Resolve();
            var ctor = type == null ? null : Ctor(type);
            return ctor != null && !ctor.IsPrivate ? ctor : null;
        }
    }
}
