using Xunit;

// Several parts work in the current folder (the PDF request folder) or in one WinForms message loop.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
