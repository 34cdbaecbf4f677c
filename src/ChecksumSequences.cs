internal static class ChecksumSequences {
    /// <summary>
    /// Iterator that yields exactly seven ints in a fixed order. The second and sixth values are
    /// XORed with seed, and the other five are constants.
    /// </summary>
    internal sealed class ChecksumEnumerator : global::System.Collections.Generic.IEnumerable<int>, global::System.Collections.Generic.IEnumerator<int>, global::System.Collections.IEnumerable, global::System.Collections.IEnumerator, global::System.IDisposable {
        private int current;
        private int state;
        private int initialThreadId;

        [global::System.Diagnostics.DebuggerHidden]
        public ChecksumEnumerator(int a) {
            this.state = a;
            this.initialThreadId = global::System.Threading.Thread.CurrentThread.ManagedThreadId;
        }

        public int seed;
        public int seedArgument;

        [global::System.Diagnostics.DebuggerHidden]
        global::System.Collections.Generic.IEnumerator<int> global::System.Collections.Generic.IEnumerable<int>.GetEnumerator() {
            global::ChecksumSequences.ChecksumEnumerator a;
            // This instance is reused as its own enumerator only when it is unstarted (-2) and on
            // the thread that created it. Otherwise a fresh one at state 0 is returned, so two
            // enumerations never share current or state.
            if (global::System.Threading.Thread.CurrentThread.ManagedThreadId == this.initialThreadId && this.state == -2) {
                this.state = 0;
                a = this;
            } else {
                a = new global::ChecksumSequences.ChecksumEnumerator(0);
            }
            // seedArgument is copied into seed for each enumeration, so changing seedArgument
            // later affects only enumerations started afterwards.
            a.seed = this.seedArgument;
            return a;
        }

        [global::System.Diagnostics.DebuggerHidden]
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
            return ((global::System.Collections.Generic.IEnumerable<int>)this).GetEnumerator();
        }

        bool global::System.Collections.IEnumerator.MoveNext() {
            switch (this.state) {
                case 0:
                    this.state = -1;
                    this.current = 395104311;
                    this.state = 1;
                    return true;
                case 1:
                    this.state = -1;
                    // XOR with seed 0 leaves the constant unchanged, so seed 0 yields 137256889
                    // here.
                    this.current = this.seed ^ 137256889;
                    this.state = 2;
                    return true;
                case 2:
                    this.state = -1;
                    this.current = -357504091;
                    this.state = 3;
                    return true;
                case 3:
                    this.state = -1;
                    this.current = 1871992682;
                    this.state = 4;
                    return true;
                case 4:
                    this.state = -1;
                    this.current = -744002307;
                    this.state = 5;
                    return true;
                case 5:
                    this.state = -1;
                    this.current = this.seed ^ -332481858;
                    this.state = 6;
                    return true;
                case 6:
                    this.state = -1;
                    this.current = -1567677034;
                    this.state = 7;
                    return true;
                case 7:
                    // State stays -1 after the seventh value, so every further MoveNext returns
                    // false.
                    this.state = -1;
                    break;
            }
            return false;
        }

        int global::System.Collections.Generic.IEnumerator<int>.Current {
            [global::System.Diagnostics.DebuggerHidden]
            get {
                return this.current;
            }
        }

        [global::System.Diagnostics.DebuggerHidden]
        void global::System.Collections.IEnumerator.Reset() {
            // Not resettable; call GetEnumerator again to get a new pass.
            throw new global::System.NotSupportedException();
        }

        void global::System.IDisposable.Dispose() {
        }

        object global::System.Collections.IEnumerator.Current {
            [global::System.Diagnostics.DebuggerHidden]
            get {
                return this.current;
            }
        }
    }
}
