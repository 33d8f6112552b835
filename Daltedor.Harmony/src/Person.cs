/*
 * Pairs an email address with a display name, set only within the class, and compares instances by
 * value over both fields.
 */
using System;
using com.daltedor.settings;
using Daltedor.Utils;
using Microsoft.Office.Interop.Outlook;
using Daltedor.Harmony.Properties;

namespace Daltedor.Harmony
{
    public class Person
    {
        public Person(string email, string name)
        {
            this.Email = email;
            this.Name = name;
        }

        public string Email { get; private set; }
        public string Name { get; private set; }

        public override bool Equals(object obj)
        {
            var p = obj as Person;
            if (p == null)
                return false;
            // object.Equals accepts nulls, so two people whose emails are both null still match
            // when their names are equal.
            return object.Equals(this.Email, p.Email) && object.Equals(this.Name, p.Name);
        }

        public override int GetHashCode()
        {
            // Concatenation treats null as empty, so null fields hash without throwing.
            return (this.Email + this.Name).GetHashCode();
        }

        public override string ToString()
        {
            return String.Format("Name: {0}, Email: {1}", Name, Email);
        }
    }
}
