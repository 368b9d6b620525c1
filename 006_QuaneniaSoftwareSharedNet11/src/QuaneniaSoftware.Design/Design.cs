namespace QuaneniaSoftware.Design {
	// Design-time types of the shared library live in the namespaces of what they design
	// (QuaneniaSoftware.Drawing.Design, QuaneniaSoftware.ComponentModel.Design); the drawing converters import this one too.
}
